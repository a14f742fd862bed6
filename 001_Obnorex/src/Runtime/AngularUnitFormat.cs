namespace NordaRia.Runtime
{
	/// <summary>
	/// Angle display formats numbered 0 to 4, with -1 meaning the current setting.
	/// </summary>
	public enum AngularUnitFormat
	{
		Surveyor = 4,
		Radians = 3,
		Grads = 2,
		DegreesMinutesSeconds = 1,
		Degrees = 0,
		Current = -1
	}
}
