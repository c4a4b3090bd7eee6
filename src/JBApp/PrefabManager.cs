/*
 * Loads GameObject prefabs by name from the Resources "Prefabs/" folder, either as the asset
 * itself or as a new instance.
 */
using UnityEngine;

namespace JBApp
{
	public static class PrefabManager 
	{
		private const string DIR_PREFABS = "Prefabs/";

		public const string NAME = "PrefabManager";
		
		public static GameObject Load (string strPrefabName)
		{
			// Resources.Load returns null when no asset exists at that path.
			return Resources.Load<GameObject> (DIR_PREFABS + strPrefabName);
		}

		/// <summary>
		/// With instantiate false the prefab asset itself is returned; JB.GetPrefab uses this form.
		/// </summary>
		public static GameObject Load (string strPrefabName, bool instantiate)
		{
			GameObject goPrefab = Load (strPrefabName);
			if (instantiate) 
			{
				goPrefab = UnityEngine.Object.Instantiate (goPrefab) as GameObject;
			}
			return goPrefab;
		}

		public static GameObject CreateGameObject (GameObject prefab)
		{
			return UnityEngine.Object.Instantiate (prefab) as GameObject;
		}
	}
}
