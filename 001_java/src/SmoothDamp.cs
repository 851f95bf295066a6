/// <summary>
/// One float eased toward a target over about smoothTime seconds, as a critically damped spring
/// (the same easing as Mathf.SmoothDamp). Camera3DScript uses one for its x position and one for
/// its field of view: it sets target and reads current after each Update.
/// </summary>
public class SmoothDamp
{
	public float current;
	public float target;
	public float smoothTime;
	private float velocity;

	public SmoothDamp(float smoothTime)
	{
		this.smoothTime = smoothTime;
	}

	public void Update(float deltaTime)
	{
		float t = System.Math.Max(0.0001f, smoothTime);
		float omega = 2f / t;
		float x = omega * deltaTime;
		float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
		float change = current - target;
		float temp = (velocity + omega * change) * deltaTime;
		velocity = (velocity - omega * temp) * exp;
		float output = target + (change + temp) * exp;
		// No overshoot: once the target is passed, stop on it.
		if ((target - current > 0f) == (output > target))
		{
			output = target;
			velocity = 0f;
		}
		current = output;
	}
}
