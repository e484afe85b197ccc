/*
    This class calls a callback once a set duration has passed.
*/
using UnityEngine;

public class CustomTimer : MonoBehaviour 
{
    private float mfStartTime = 0;  // Starting time
	public delegate void                     CallBack();
	public  CallBack                        _callBackFunction;
    public float	                        _duration = 1;  // Duration in seconds
    public int	                        	_loop = 1;
    public bool		                        mbEnabled = false;

    void  Start()
    {     
    }

    /// <summary>
    /// Restarts timing from now and resets _loop to 1, so each Begin produces at most one expiry.
    /// </summary>
    public void Begin()
    {
        mfStartTime = Time.time;
        mbEnabled = true;
        _loop = 1;
    }

    public void Stop()
    {
        mbEnabled = false;
    }
  
    void  Update()
    {
        if( _loop == 0 || !mbEnabled)
		   return;	

        float t = Time.time;
		
		if( t - mfStartTime >= _duration )
        {	
            mfStartTime = t;
            if( _loop > 0)
			   _loop--;

            // With a callback set, the timer calls it and then disables itself; without one, the
            // expiry only uses up _loop, which stops later Updates the same way.
            if( _callBackFunction != null)
            {
                _callBackFunction();
                mbEnabled = false;
            }
        }
    }
    }
