/// <summary>
/// The vehicle chosen in the shop, 0 to 2.
/// </summary>
public static class gameplay
{
    public static int count;
}
