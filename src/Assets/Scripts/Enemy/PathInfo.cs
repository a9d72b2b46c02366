/*
 * Inspector-serializable settings for one enemy path; go_to defaults to -1.
 */
using UnityEngine;
using System;

[Serializable]
public class PathInfo {
    public GameObject path;
	public float      speed;
	public int        loops;
	public string     anim;
	public bool       canShoot;
    public float      delay;
	public int        go_to = -1;
}
