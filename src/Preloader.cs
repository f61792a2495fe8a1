/// <summary>
/// Names the scene that the PRELOADER scene loads.
/// </summary>
public static class Preloader {

	public static string SceneToLoad;
}
