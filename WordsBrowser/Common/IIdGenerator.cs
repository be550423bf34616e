/*
 * Contract for producing values of type T, one per Next call.
 */
namespace WordsBrowser.Common
{
	interface IIdGenerator<T>
	{
		T Next();
	}
}
