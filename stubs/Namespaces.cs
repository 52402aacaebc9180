// Stand-in for outside libraries that the game names in `using` lines but does not call:
// DOTween and Unity Ads.
namespace DG.Tweening { }
namespace UnityEngine.Advertisements { }
namespace UnityEngine.Advertisements.Android { }
