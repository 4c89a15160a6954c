/*
 * Counts an integer shown in a Text toward a target over several frames. Setting rollValueTo
 * starts a roll that Update steps through, and setting currValue jumps at once and cancels it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RollingAnimator : MonoBehaviour {
    public int _currValue = 0;
    public int velocity = 0;
    public int rollingTime = 1;
    int _rollValueTo = 0;

    public Text textField;

    public int currValue  {
        get {return _currValue;} 
        set
        {
            _currValue=value;
            _rollValueTo = value;
            velocity = 0;
            textField.text = value.ToString();
        }
    }
    public int rollValueTo  {
        get{return _rollValueTo;} 
        set
        {
            print("set valocitu=" +(value-_currValue));
            _rollValueTo=value;
            // Velocity is the whole remaining gap, so retargeting mid-roll restarts the timing
            // from the current value.
            velocity = _rollValueTo - _currValue;
        }
    }
    void Update()
    {
        if(_rollValueTo != _currValue)
        {
           
            if(velocity == 0)
            {
                currValue = rollValueTo;
                return;
            }
            // The step is truncated, so 0 to 100 with rollingTime 1 and deltaTime 0.016 gives
            // (int)1.6 = 1 per frame. A zero step becomes ±1, and a gap smaller than the step
            // snaps to the target.
            int val  = (int)( velocity * Time.deltaTime/rollingTime);
            if(val == 0)
            {
                val = Mathf.Abs(velocity)/velocity;
            }
            _currValue+=val;
            if(Mathf.Abs(_rollValueTo - _currValue) < Mathf.Abs(val))
            {
                _currValue = _rollValueTo; 
            }
            textField.text = _currValue.ToString();
        }
    }
	
}
