/*
 * A contract made of one string key property and one parameterless method.
 */
namespace Subgurim.Controles
{
	public interface IUtilityLibrary
	{
		string JavascriptFileKey
		{
			get;
		}
		void AddJavascriptFileResource();
	}
}
