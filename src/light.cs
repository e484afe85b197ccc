/*
 * Fades the attached Light's colour from color0 to color1 and back. Each half cycle lasts duration
 * seconds.
 */
using UnityEngine;

public class light : MonoBehaviour
{
    public float duration = 500.0f;
    public Color color0 = Color.red;
    public Color color1 = Color.blue;
	
	void Start () {}
	
	void Update ()
    {
        // PingPong climbs from 0 to duration and falls back, so t runs 0→1→0.
        float t = Mathf.PingPong(Time.time, duration) / duration;
        GetComponent<Light>().color = Color.Lerp(color0, color1, t);
    }
}
