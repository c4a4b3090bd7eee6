/*
 * Loads a scene behind a full-screen colored fade, using one persistent object created on first
 * use. LoadScene stores the scene name and starts a coroutine. The coroutine raises the quad's
 * alpha from 0 to 1, loads the scene, lowers the alpha back to 0, and then clears the Fading flag.
 * A call made while Fading is true is ignored.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using JBApp;

public class FadeScene : MonoBehaviour
{
	private Material m_Material;
	private bool m_Fading;
	private string m_SceneName = string.Empty;

	private static FadeScene m_Instance = null;
	private static FadeScene Instance
	{
		get
		{
			if (m_Instance == null)
			{
				// AddComponent runs Awake at once, which stores this component as the instance and
				// marks it DontDestroyOnLoad. The coroutine therefore survives the scene load it
				// triggers.
				m_Instance = new GameObject("FadeScene").AddComponent<FadeScene>();
			}

			return m_Instance;
		}
	}

	public static bool Fading { get { return Instance.m_Fading; } }

	private void Awake()
	{
		DontDestroyOnLoad(this);
		m_Instance = this;

		Shader shader = Shader.Find("Mask");
		m_Material = new Material(shader);

	}

	private void DrawQuad(Color aColor, float aAlpha)
	{
		aColor.a = aAlpha;
		m_Material.SetPass(0);
		GL.PushMatrix();
		GL.LoadOrtho();
		GL.Begin(GL.QUADS);
		GL.Color(aColor);
		GL.Vertex3(0f, 0f, -1f);
		GL.Vertex3(0f, 1f, -1f);
		GL.Vertex3(1f, 1f, -1f);
		GL.Vertex3(1f, 0f, -1f);
		GL.End();
		GL.PopMatrix();
	}

	private IEnumerator Fade(float aFadeOutTime, float aFadeInTime, Color aColor)
	{
		float t = 0.0f;
		while (t < 1.0f)
		{
			// Drawing at the end of the frame puts the quad over everything already rendered in
			// that frame.
			yield return new WaitForEndOfFrame();
			// With aFadeOutTime 2 at 60 frames per second, t grows by about 0.0083 per frame and
			// reaches 1 after about 120 frames.
			t = Mathf.Clamp01(t + Time.deltaTime / aFadeOutTime);
			DrawQuad(aColor, t);
		}
		// The new scene loads while the quad is fully opaque.
		SceneManager.LoadScene(m_SceneName);

		while (t > 0.0f)
		{
			yield return new WaitForEndOfFrame();
			t = Mathf.Clamp01(t - Time.deltaTime / aFadeInTime);
			DrawQuad(aColor, t);
		}
		// Clearing the flag lets the next LoadScene call start a fade.
		m_Fading = false;
	}

	private void StartFade(float aFadeOutTime, float aFadeInTime, Color aColor)
	{
		m_Fading = true;
		StartCoroutine(Fade(aFadeOutTime, aFadeInTime, aColor));
	}

	public static void LoadScene(string sceneName, float timeFadeOut, float timeFadeIn, Color color)
	{
		if (Fading)
			return;
		Instance.m_SceneName = sceneName;
		Instance.StartFade(timeFadeOut, timeFadeIn, color);
	}
}
