/*
 * Every frame, places this object at the target's position minus fixed per-axis offsets, so it
 * follows the target rigidly with no smoothing.
 */
using System;
using UnityEngine;

[Serializable]
public partial class camera : MonoBehaviour
{
    public virtual void Start()
    {
    }

    /// <summary>
    /// Vector3 is a struct, so each axis is set on a copy of transform.position and then written
    /// back. For example, a target at (5,2,10) with diffs (0,-3,8) gives (5,5,2).
    /// </summary>
    public virtual void Update()
    {
        float z = target.position.z;
        float x = target.position.x;
        float y = target.position.y;
        float newZ = z - this.zdiff;
        Vector3 position = this.transform.position;
        position.z = newZ;
        this.transform.position = position;
        float newX = x - this.xdiff;
        Vector3 position_x = this.transform.position;
        position_x.x = newX;
        this.transform.position = position_x;
        float newY = y - this.ydiff;
        Vector3 position_y = this.transform.position;
        position_y.y = newY;
        this.transform.position = position_y;
    }

    public virtual void Main()
    {
    }

}
