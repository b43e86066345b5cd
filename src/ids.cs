/// <summary>
/// The game's store names (placeholders: the real ones are not known).
/// </summary>
public class ids {

    public const string GAME_FULLNAME = "Animal Change";
    public const string PACKAGE_NAME = "com.example.animalchange";
    public const string MORE_APPS_URL = "https://play.google.com/store/apps/developer?id=Example";
}
