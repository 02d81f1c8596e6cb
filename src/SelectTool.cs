using UnityEngine;

/// <summary>
/// The fight scene's target picker that SkillBiSha is wired to in the scene. The skills choose
/// their targets through TargetSelect; nothing here is called yet.
/// </summary>
public class SelectTool : MonoBehaviour {
}
