// Chartboost is an ad service whose SDK is not rebuilt here: the game only names the namespace
// (`using ChartboostSDK;`), and a namespace exists in an assembly only if it holds a type.
namespace ChartboostSDK {
	internal static class NotRebuilt { }
}
