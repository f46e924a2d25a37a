/// <summary>
/// One hat row, keyed by index in HatManager. Its fields and rules are a backpack row's: unlock and quick upgrade
/// prices are single pay config ids, and upgrade prices are a comma-separated list indexed by level.
/// </summary>
public class HatConfig : BackpackConfig
{
    public new const string c_tag = "hat";
}
