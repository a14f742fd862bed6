namespace NordaRia.ApplicationServices
{
	/// <summary>
	/// A value-type userData arrives boxed and must be unboxed to its exact original type.
	/// </summary>
	public delegate void ExecuteInApplicationContextCallback(object userData);
}
