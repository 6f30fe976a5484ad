// Stand-in for the ad plugin, whose ad service is not rebuilt: it only keeps whether the banner
// would show. The plugin shows its banner once loaded, so it starts shown.
public class AdMobManager {
	public static AdMobManager instance = new AdMobManager();

	public bool shown = true;

	public void show () {
		shown = true;
	}

	public void hide () {
		shown = false;
	}
}
