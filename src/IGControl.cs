namespace Subgurim.Controles
{
	/// <summary>
	/// A control whose ToString() is the script expression that builds it, for GControl(IGControl).
	/// </summary>
	public interface IGControl
	{
	}
}
