/// <summary>
/// Hex color strings that Data.UnveilButton parses to tint revealed answer buttons.
/// </summary>
public class Colors
{
    public static string Green = "#1E824C";
    public static string GreenLight = "#66CC99";
    public static string Red = "#D64541";
    public static string RedLight = "#F1A9A0";
}
