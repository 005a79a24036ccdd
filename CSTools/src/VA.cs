/*
 * Declares VA as an empty public class with no members.
 */
namespace CSTools
{
	public class VA
	{
	}
}
