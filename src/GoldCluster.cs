/*
 * Pools gold cluster prefabs by name so they are reused rather than instantiated during play. A
 * bootstrap instance with selfInit set loads one copy of each named prefab from Resources, turns
 * each copy's children into a list of nugget positions, parks the copy inactive, then destroys
 * itself and flags the preloader ready. Create moves a cluster from its inactive list to its
 * active list, spawning another copy when none is free. Deactivate and Reset move clusters back,
 * and Activate drops a Pickup at each stored position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GoldCluster : MonoBehaviour
{
	public float Size = 100f;

	private List<Vector3> objectPositions;
	public bool selfInit;

	//pools
	private static Dictionary<string, List<GameObject>> activeGoldClusters = new Dictionary<string, List<GameObject>>();
	private static Dictionary<string, List<GameObject>> inactiveGoldClusters = new Dictionary<string, List<GameObject>>();
	private static string[] goldClusterNames = { "X", "X_bar", "Arrow", "Flesje", "GD", "Plus", "Detonator", "42", "Skull", "MunchHead", "Arrow2", "GOLD", "Invader1", "Invader2", "KeepItUp", "Pickaxe", "Sticky", "TNT", "Triforce", "SparsePlus", "ExclamationMark", "QuestionMark", "Pong", "Hi" };

	
	private Texture tex;

	IEnumerator Start()
	{
		if(selfInit)
		{
			for(int i=0; i < goldClusterNames.Length; i++)
			{
				inactiveGoldClusters[goldClusterNames[i]] = new List<GameObject>();
				activeGoldClusters[goldClusterNames[i]] = new List<GameObject>();

				for(int x = 0; x < 1; x++)
				{						
					GameObject go = Instantiate(Resources.Load("GoldClusters/" + goldClusterNames[i])) as GameObject;
					go.name = goldClusterNames[i];
					// SendMessage reaches Init on the prefab's components, which records the child
					// positions and destroys the children.
					go.SendMessage("Init");
					go.SetActiveRecursively(false);
					inactiveGoldClusters[go.name].Add(go);
				}
			}
			
			Destroy(this.gameObject);
			Preloader.ready = true;
		}

		yield return 0;
	}

	private static void DeactivateGoldCluster(GameObject goldCluster)
	{
		if(!activeGoldClusters[goldCluster.name].Contains(goldCluster))
			return;

		activeGoldClusters[goldCluster.name].Remove(goldCluster);
		goldCluster.SetActiveRecursively(false);
		inactiveGoldClusters[goldCluster.name].Add(goldCluster);
	}

	public static string GetRandom() 
	{
		return goldClusterNames[Random.Range(0, goldClusterNames.Length)];
	}

	public static GameObject CreateRandom() 
	{
		string name = goldClusterNames[Random.Range(0, goldClusterNames.Length)];
		return Create(name);
	}
	
	public static GameObject Create(string name)
	{
		// The name must already have pool lists, as built by the selfInit pass, because Spawn only
		// adds to an existing list.
		if(!inactiveGoldClusters.ContainsKey(name) || inactiveGoldClusters[name].Count == 0)
			Spawn(name);
			
		GameObject goldCluster = inactiveGoldClusters[name][0];
		inactiveGoldClusters[name].RemoveAt(0);
		activeGoldClusters[name].Add(goldCluster);
		
		goldCluster.SetActiveRecursively(true);
		
		return goldCluster;
	}
	
	private static void Spawn(string name)
	{
		GameObject go = Instantiate(Resources.Load("GoldClusters/" + name)) as GameObject;
		go.name = name;
		go.SendMessage("Init");
		go.SetActiveRecursively(false);
		inactiveGoldClusters[go.name].Add(go);
	}
	
	//--------------------------------------------------------------------------------
	
	public static void Reset()
	{
		for(int i=0; i < goldClusterNames.Length; i++)
			for(int x = 0; x < activeGoldClusters[goldClusterNames[i]].Count; x++)
				DeactivateGoldCluster(activeGoldClusters[goldClusterNames[i]][x--]);		
	}
	
	void Deactivate()
	{
		DeactivateGoldCluster(this.gameObject);
	}
	
	public void Activate()
	{
		for(int i = 0; i < objectPositions.Count; i++)
		{
			GameObject go = Pickup.Create();
			// Parenting to the cluster first turns the stored local offset into a world position.
			// Reparenting to the level keeps that position, so the pickup stays in place when the
			// cluster is deactivated.
			go.transform.parent = this.transform;
			go.transform.localPosition = objectPositions[i];
			go.transform.parent = Level.Singleton.transform;
		}
	}

	public void Init()
	{
		// The children serve only as layout markers: after this runs, the cluster holds positions,
		// not objects.
		objectPositions = new List<Vector3>();
		
		foreach(Transform child in transform)
		{
			objectPositions.Add(child.localPosition);
			Destroy(child.gameObject);
		}
	}



	void OnDrawGizmos()
	{		
		// Editor-only preview that draws a 20-unit nugget icon centred on each child's x and y.
		if(!Application.isPlaying)
		{
			if(tex == null)
				tex = Resources.LoadAssetAtPath("Assets/Graphics/GoldNugget/Nugget2.png", typeof(Texture)) as Texture;
			
			foreach(Transform child in transform)
			{
				Gizmos.DrawGUITexture(new Rect(child.position.x - 10f, child.position.y - 10f, 20f, 20f), tex);
			}
		}
	}
}
