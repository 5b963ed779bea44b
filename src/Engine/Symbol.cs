namespace Engine;

public class Symbol
{
    public string Name;
    /// <summary>Normal, Wild, HiddenWild, Scatter or Bonus.</summary>
    public string Type = "Normal";
    public string MatchSound;
}
