/*
 * Static wrapper over both ad managers. ShowPopupAd shows a ready AdMob interstitial, otherwise a
 * ready Chartboost one, and otherwise nothing.
 */
using UnityEngine;


// when a popup ad is needed it will try AdMob first and then Chartboost
public class PopupAdManager
{
    public static void Init()
    {
        TPChartboostManager.CacheInterstitial( true );
    }
    
    public static void CacheCBInterstitial()
    {
        TPChartboostManager.CacheInterstitial( false );
    }

    public static void CacheAdmobInterstitial()
    {
        TPAdmobManager.RequestInterstitial( false );
    }
    
    public static void ShowPopupAd()
    {
        if( TPAdmobManager.HasCachedInsterstitial() )
        {
            TPAdmobManager.ShowInterstitial();
        }
        else if( TPChartboostManager.HasCachedInterstitial() )
        {
            TPChartboostManager.DisplayAd();
        }

        // Both networks are asked to cache again whether or not an ad was shown, and the AdMob
        // request is skipped while one is still ready.
        CacheCBInterstitial();
        CacheAdmobInterstitial();
    }
}
