// Stand-in for the Chartboost ad SDK, which is not rebuilt: the game only names the namespace (`using ChartboostSDK;`),
// and a namespace exists in an assembly only if it holds a type.
namespace ChartboostSDK {
	internal static class NotRebuilt { }
}
