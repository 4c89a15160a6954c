/*
 * Debug button handler: tag 1 cycles through a list of gravity values that are passed to
 * main.acseleration and shown in a toast, and tag 2 flips the motor on every wheel joint of body.
 */
using UnityEngine;

public class DebugListener : MonoBehaviour, iButtonListener {

    private float[] gravities =  {2,5,10,20,30,40,50,60,100};
    public WhellGround front;

    public WhellGround back;
    public main main;
    private int currentGravityId;
    public Transform body;
    public void ButtonClick(iTagable tagable)
    {
        print("button clicked");
        int type = tagable.getTag();
        if (type == 1)
        {
            // The index starts at 0, but the first click moves it to 1 (value 5), so value 2 is
            // only reached after wrapping around past 100.
            currentGravityId++;
            if (currentGravityId == gravities.Length)
            {
                currentGravityId = 0;
            }
            this.main.acseleration = gravities[currentGravityId];

            Toast.show("current gravity is = " + gravities[currentGravityId], 2);
        }
        if (type == 2)
        {
            WheelJoint2D[] wj2ds = body.GetComponents<WheelJoint2D>();
            for (int i = 0; i < wj2ds.Length; i++)
            {
                wj2ds[i].useMotor = !wj2ds[i].useMotor;
            }
        }
    }
}
