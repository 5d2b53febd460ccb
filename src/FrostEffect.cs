/*
 * Full-screen frost image effect: every rendered frame is blitted through a material built in
 * Awake from Shader and the two frost textures. Update runs a small state machine on levelBeh that
 * eases FrostAmount with Utilites.CurveValue3. StartScreenChange eases frost to full, clears
 * O_Menu.findMenuObClonesVar for one frame, then eases it back to zero. StartScreenChangeAndWait
 * eases to full and parks at 110, which no case handles, so the frost stays on. OnRenderImage maps
 * FrostAmount into the minFrost–maxFrost range before passing it to the shader.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("Image Effects/Frost")]
public class FrostEffect : MonoBehaviour
{
    public float FrostAmount = 0.5f;
    
    public float EdgeSharpness = 1.0f;
    public float minFrost;
    public float maxFrost = 1.0f;

    public float seethroughness = 0.2f;
    public float distortion = 0.1f;

    public Texture2D Frost;
    public Texture2D FrostNormals;
    public Shader Shader;
    private Material material;
    
    private float alpha;
    private float alphaD;
    private int levelBeh;
    private void Update()
    {
        switch (levelBeh)
        {
            case 0:
                break;
            case 1:
                alphaD = 1.0f;
                // The third argument sets how fast alpha approaches 1. The same 2.0 is used in
                // case 100.
                alpha = Utilites.CurveValue3(alpha, alphaD, 2.0f);
                FrostAmount=alpha;
                // The fade ends only when CurveValue3 returns exactly alphaD.
                // O_Menu.findMenuObClonesVar stays true on every frame of the fade-in, including
                // the last.
                if (alpha == alphaD) { levelBeh = 10; }
                O_Menu.findMenuObClonesVar=true;
                break;
            case 10:
                // This state lasts exactly one frame: it clears the flag raised during the
                // fade-in, then hands over to the fade-out.
                O_Menu.findMenuObClonesVar=false;
                levelBeh=11;
                break;
            case 11:
                alphaD = 0.0f;
                // The fade-out uses a rate argument of 0.6 instead of 2.0, so it has its own pace.
                // It reaches idle state 0 only on an exact match with 0.
                alpha = Utilites.CurveValue3(alpha, alphaD, 0.6f);
                FrostAmount=alpha;
                if (alpha == alphaD) { levelBeh = 0; }
                break;
            case 100:
                alphaD = 1.0f;
                alpha = Utilites.CurveValue3(alpha, alphaD, 2.0f);
                FrostAmount=alpha;
                if (alpha == alphaD) { levelBeh = 110; }
                break;
        }
    }
    private void StartScreenChange(int tip)
    {
        levelBeh=1;
    }
    
    private void StartScreenChangeAndWait(int tip)
    {
        levelBeh=100;
    }
    
	void Awake()
	{
		// The material is created once per component from Shader, so Shader must be assigned
		// before Awake runs.
		material = new Material(Shader);
		material.SetTexture("_BlendTex", Frost);
		material.SetTexture("_BumpMap", FrostNormals);
	}

	void Start()
	{               
	}

	void OnDestroy()
	{
		// The material was created at runtime by this component, so it is destroyed with it.
		Destroy(material);
	}


	// Called by camera to apply image effect
	void OnRenderImage(RenderTexture source, RenderTexture destination)
	{

		// Under ExecuteInEditMode, the textures are reapplied every frame so inspector changes
		// show at once. EdgeSharpness is also kept at 1 or above.
		if (!Application.isPlaying)
		{			
			material.SetTexture("_BlendTex", Frost);
			material.SetTexture("_BumpMap", FrostNormals);
			EdgeSharpness = Mathf.Max(1.0f, EdgeSharpness);
		}

		// Example: with minFrost 0.2, maxFrost 0.8 and FrostAmount 0.25, the result is 0.25 × 0.6
		// + 0.2 = 0.35. The outer clamp keeps the blend in 0–1 even if minFrost or maxFrost are
		// set outside it.
		material.SetFloat("_BlendAmount", Mathf.Clamp01(Mathf.Clamp01(FrostAmount) * (maxFrost - minFrost) + minFrost));
		material.SetFloat("_EdgeSharpness", EdgeSharpness);
		material.SetFloat("_SeeThroughness", seethroughness);
		material.SetFloat("_Distortion", distortion);

		Graphics.Blit(source, destination, material);
	}
}
