/*
 * Makes a light flicker within 0.2 of its starting intensity, using Perlin noise sampled along
 * time at a random row for each instance.
 */
using UnityEngine;

public class FluctuateLight : MonoBehaviour
{
	public Light animateLight;

	private float	random;

	public float	minIntensity = 0.25f;
	public float	maxIntensity = 0.5f;

	////////// PUBLIC //////////

	void Awake()
	{
		// These lines replace the inspector values for min and max, so the field defaults never
		// take effect.
		minIntensity = animateLight.intensity - 0.2f;
		maxIntensity = animateLight.intensity + 0.2f;
	}

	// Use this for initialization
	void Start ()
	{
		random = Random.Range(0.0f,65535.0f);
	}

	// Update is called once per frame
	void Update ()
	{
		float noise	= Mathf.PerlinNoise(random, Time.time);
		animateLight.intensity	= Mathf.Lerp(minIntensity, maxIntensity, noise);
	}

}
