using UnityEngine;

/// <summary>
/// The fight scene's holder of the heroes' relations that GameSetup is wired to in the scene. The
/// linked skills between heroes run through SkillLianXie; nothing here is called yet.
/// </summary>
public class RelationManager : MonoBehaviour {
}
