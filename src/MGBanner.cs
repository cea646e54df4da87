/*
 * Shows the locally stored Jalnovio banner for its position on this object's UI2DSprite. On click
 * it opens the banner's link and reports the click.
 */
using UnityEngine;
using System.Collections.Generic;

public class MGBanner : MonoBehaviour {

        public int position;
        private MGJalnovioBanner banner;

        void OnEnable()
        {
                // With no banner at this position, the sprite is left unchanged and clicks do
                // nothing.
                banner = MGJalnovioBanner.GetBanner(position);
                if(banner!=null)
                {
                        UI2DSprite imageBanner = GetComponent<UI2DSprite>();
                        imageBanner.sprite2D = banner.GetImage();
                        imageBanner.depth = 6;
                }
        }

        void OnClick()
    {
                if (banner!=null)
                        Application.OpenURL(banner.Link);

                if (banner == null)
                        return;

                // Logged to analytics as an ADCLICK event with the app id and the type "banner".
                // The same pair is passed to MGJalnovioManager.OnAdClicked.
                Dictionary<string, string> eventParams = new Dictionary<string, string>();
				eventParams.Add("app_id", banner.AppId.ToString());
                eventParams.Add("ad_type", "banner");                
                MGAnalytics.getInstance().LogEvent(MGAnalytics.EVENTTYPE.ADCLICK, eventParams);
                MGJalnovioManager.OnAdClicked(banner.AppId, "banner");
		}
}
