/// <summary>
/// Lazily created shared holder for a new guild's name, description and emblem string, read when
/// the creation request is sent.
/// </summary>
public class CearGuildVO {
    public string creatGuildName;
    public string creatGuilDes;
    public string creatGuilDIcon;
    public static CearGuildVO m_instance;
    public static CearGuildVO Instance{
        get {
            if(m_instance == null){
                m_instance = new CearGuildVO();
            }
            return m_instance;
        }
    }

    
}
