/// <summary>
/// Plain data holder pairing an arbitrary-size integer base price with an integer effect rate; it
/// has no logic.
/// </summary>
public class DDMediaInfo
{
    public System.Numerics.BigInteger BasePrice { get; set; }
    public int EffectRate { get; set; }
}
