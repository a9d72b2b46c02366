using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class StageRoot : MonoBehaviour 
{
	/// <summary>
	/// new eAssetType() gives the enum's zero value as the default.
	/// </summary>
	public eAssetType m_assetType = new eAssetType();

	public List<eAssetType> requiredGeo;	
		
    public float cameraTime = 0.5f;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
