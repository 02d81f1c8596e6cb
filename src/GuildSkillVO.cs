/// <summary>
/// One guild skill as its list item shows it.
/// </summary>
public class GuildSkillVO
{
    public string name;
    public string detail;
}
