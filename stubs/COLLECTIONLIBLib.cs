// Stand-in for the host system's COLLECTIONLIBLib COM library: named collections of values kept by
// an instrument object.
namespace COLLECTIONLIBLib
{
	public interface IChemDBCollection
	{
		void Add(string Name, object Value);
		object All(string Name);
	}
}
