// Stand-in for the ad service: it shows no ad and only counts the requests.
public class InterstitialAdShow {

    public static readonly InterstitialAdShow Instance = new InterstitialAdShow();

    public int requests;

    public void ShowInterstitial() {
        requests++;
    }
}
