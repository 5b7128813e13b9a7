/// <summary>
/// Paths for the more-games feature: locations for the cached list and images, and the remote image
/// and list pages.
/// </summary>
public class APIUrl {
    public const string MORE_GAMES_RESOURCE_URL = "MoreGames/CachedJSON/games";
    public const string MORE_GAMES_IMAGE_RESOURCE_URL = "MoreGames/CachedImage/";
    public const string MORE_GAMES_IMAGE_URL = "https://www.studio.example/common/images/";
    public const string MORE_GAMES_URL = "https://www.studio.example/common/more.php";
}
