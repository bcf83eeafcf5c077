public enum SpritePlacement
{
    Background,
    Neutral,
    Foreground
}
