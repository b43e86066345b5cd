/// <summary>
/// The shared run state the scripts read and write.
/// </summary>
public class stats {

    public enum currentanimalstat { lion, dog, cheetah, cat };
    // animalchange shows the lion first.
    public static currentanimalstat currentanimal_obj = currentanimalstat.lion;
    public static bool is_Game_started;
    public static bool is_popup_showing;
    public static bool is_taturial_seen;
    public static bool is_not_collided_yet;
    public static bool reset;
    // The value resetsettings puts back.
    public static float speed = 0.12f;
    // The ground quad's height in world units, so falling pieces keep pace with the scrolled texture.
    public static float scro_offset = 10f;
}
