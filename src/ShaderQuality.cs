using UnityEngine;

/// <summary>
/// This script sets the maximum LODs based on the rendering quality level selected by the user.
/// </summary>

[ExecuteInEditMode]
[AddComponentMenu("NGUI/Examples/Shader Quality")]
public class ShaderQuality : MonoBehaviour
{
	int mCurrent = 600;

	void Update ()
	{
		// Quality level 0 gives LOD 100, level 5 gives 600.
		int lod = (QualitySettings.GetQualityLevel() + 1) * 100;

		// Assigns the global LOD only on change; the initial 600 means level 5 is never written.
		if (mCurrent != lod)
		{
			mCurrent = lod;
			Shader.globalMaximumLOD = mCurrent;
		}
	}
}
