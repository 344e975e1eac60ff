/// <summary>
/// Plain data holder with two arbitrary-size integers, a base price and BaseEarningPerSec; it has
/// no logic.
/// </summary>
public class DDPetInfo
{
    public System.Numerics.BigInteger BasePrice { get; set; }
    public System.Numerics.BigInteger BaseEarningPerSec { get; set; }
}
