// Stand-in for the Spine runtime, not Spine itself: the intro scripts import its two namespaces and
// use nothing from them. A namespace reaches another assembly only through a type it holds, so each
// holds an empty one.
namespace Spine
{
	internal static class Placeholder
	{
	}
}

namespace Spine.Unity
{
	internal static class Placeholder
	{
	}
}
