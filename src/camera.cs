using System;
using UnityEngine;

[Serializable]
public partial class camera : MonoBehaviour
{
    public camera() : base() { }
    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        float z = @target.position.z;
        float x = @target.position.x;
        float y = @target.position.y;
        // The camera sits at target minus offset on each axis, e.g. target z 10 with zdiff 4 puts
        // the camera at z 6; the offset fields are declared in another part of this partial class.
        float zdiff = z - this.zdiff;
        // A Vector3 read from transform.position is a copy, so each axis is set on the copy and
        // written back.
        Vector3 position = this.transform.position;
        position.z = zdiff;
        this.transform.position = position;
        float xdiff = x - this.xdiff;
        Vector3 position_x = this.transform.position;
        position_x.x = xdiff;
        this.transform.position = position_x;
        float ydiff = y - this.ydiff;
        Vector3 position_y = this.transform.position;
        position_y.y = ydiff;
        this.transform.position = position_y;
    }

    public virtual void Main()
    {
    }

}
