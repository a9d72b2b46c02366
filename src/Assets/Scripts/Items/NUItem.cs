/*
 * Plain data record for one item; the constructor creates every collection empty, so callers can
 * Add to properties, categories, tags, metaData and type without null checks.
 */
using System.Collections.Generic;
using UnityEngine;

public class NUItem 
{
    public string id;
    public string name;
    public string description;
    /// <summary>
    /// Keyed by property name; Dictionary.Add throws on a repeated key.
    /// </summary>
    public Dictionary<string,float> properties;
    public int cost;

    public string assetBundleName;
    public string assetItemIconRef;

    public List<string> categories;
    public List<string> tags;
    public List<string> metaData;
    public List<string> type;

    public NUItem()
    {
        properties = new Dictionary<string, float>();
        categories = new List<string>();
        tags = new List<string>();
        metaData = new List<string>();
        type = new List<string>();
    }
    
}
