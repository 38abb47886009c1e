// Stand-in for the Audience Network SDK's NativeAd. The ad network cannot be reached from here, so an
// ad never loads: LoadAd answers through the error callback, as the SDK does when it has no ad to show.
// Dispose, which releases the native ad object, is printed.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace AudienceNetwork
{
	public delegate void FBNativeAdBridgeCallback();

	public delegate void FBNativeAdBridgeErrorCallback(string error);

	public class NativeAd : Object
	{
		public NativeAd(string placementId)
		{
			PlacementId = placementId;
		}

		public string PlacementId { get; private set; }
		public string Title { get; private set; }
		public string CallToAction { get; private set; }
		public string IconImageURL { get; private set; }
		public string CoverImageURL { get; private set; }
		public string AdChoicesImageURL { get; private set; }
		public string AdChoicesLinkURL { get; private set; }
		public Sprite IconImage { get; private set; }
		public Sprite CoverImage { get; private set; }
		public Sprite AdChoicesImage { get; private set; }

		public FBNativeAdBridgeCallback NativeAdDidLoad { internal get; set; }
		public FBNativeAdBridgeErrorCallback NativeAdDidFailWithError { internal get; set; }
		public FBNativeAdBridgeCallback NativeAdWillLogImpression { internal get; set; }
		public FBNativeAdBridgeCallback NativeAdDidClick { internal get; set; }

		public void RegisterGameObjectForImpression(GameObject gameObject, Button[] additionalClickableButtons) { }

		public void LoadAd()
		{
			EngineHost.Print("ads: native ad requested for " + PlacementId);
			if (NativeAdDidFailWithError != null)
				NativeAdDidFailWithError("No fill");
		}

		public IEnumerator LoadIconImage(string url) { yield break; }

		public IEnumerator LoadCoverImage(string url) { yield break; }

		public IEnumerator LoadAdChoicesImage(string url) { yield break; }

		public void Dispose()
		{
			EngineHost.Print("ads: native ad released for " + PlacementId);
		}
	}
}
