/*
 * Pools track sections with three lanes, each section showing some of its left, middle and right
 * parts according to a TrackPiece type. A self-initialising instance fills the inactive pool with
 * five copies of the first prefab, marks the preloader ready and destroys itself; Create then
 * hands out pooled sections and DeactivateTrack or Reset returns them. After SetType, SetPrevious
 * and SetNext turn off the start and end caps of lanes that carry on into the neighbouring
 * section.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TrackSection : MonoBehaviour {
	/// <summary>
	/// Written by SetType; SetPrevious and SetNext read it, so call SetType first.
	/// </summary>
	public TrackPiece sectionType;
	
	public GameObject left;
	public GameObject middle;
	public GameObject right;
	
	public Transform T;
	
	public bool selfInit;
	
	/// <summary>
	/// Indexed by lane, 0 left to 2 right, so each array needs three entries whatever the type.
	/// </summary>
	public GameObject[] endings;
	public GameObject[] starts;

		/// <summary>
		/// Only entry 0 is used, by the self-initialising instance.
		/// </summary>
		public List<Object> trackSectionPrefabs;
	
	/// <summary>
	/// Create and DeactivateTrack move a section between these lists, so it sits in at most one.
	/// </summary>
	private static List<TrackSection> activeTrackSections;
	private static List<TrackSection> inactiveTrackSections;
	public static List<int[]> availablePieces;
	
	static TrackSection () {
		activeTrackSections = new List<TrackSection>();
		inactiveTrackSections = new List<TrackSection>();
		availablePieces = new List<int[]>();
		availablePieces.Add(new int[4] {0, 1, 2, 3});
		availablePieces.Add(new int[5] {0, 2, 3, 4, 5});
		availablePieces.Add(new int[1] {0});
		availablePieces.Add(new int[5] {0, 1, 2, 5, 6});
		availablePieces.Add(new int[2] {0, 1});
		availablePieces.Add(new int[3] {0, 1, 3});
		availablePieces.Add(new int[2] {0, 3});
	}
	
	/// <summary>
	/// Takes the oldest pooled section, or returns null if the pool is empty since nothing is
	/// instantiated here. SetActiveRecursively(true) turns every child back on, undoing lanes and
	/// caps hidden in an earlier use, before SetType hides this type's lanes.
	/// </summary>
	public static TrackSection Create (TrackPiece type) {
		if (inactiveTrackSections.Count > 0) {
			TrackSection ts = inactiveTrackSections[0];
			inactiveTrackSections.RemoveAt(0);
			ts.gameObject.SetActiveRecursively(true);
			ts.SetType(type);
			activeTrackSections.Add(ts);
			return ts;
		}
		return null;
	}
	
	/// <summary>
	/// Returns the first active section whose y lies within 50 units of the height, or null; list
	/// order decides between overlaps.
	/// </summary>
	public static TrackSection TrackSectionsAtHeight (float yPosition) {
		for (int i = 0; i < activeTrackSections.Count; i++) {
			if (Mathf.Abs(activeTrackSections[i].T.position.y - yPosition) <= 50) {
				return activeTrackSections[i];
			}
		}
		return null;
	}
	
	public static void Reset () {
		for (int i = 0; i < activeTrackSections.Count; i++) {
			// DeactivateTrack removes the item, so i-- keeps the loop at index 0 until the list is
			// empty.
			DeactivateTrack(activeTrackSections[i--]);
		}
	}
	
	public static void DeactivateTrack (TrackSection tr) {
		// Ignores sections not in use, so deactivating twice adds no duplicate to the pool.
		if (!activeTrackSections.Contains(tr))
			return;
		
		activeTrackSections.Remove(tr);
		tr.gameObject.SetActiveRecursively(false);
		inactiveTrackSections.Add(tr);
	}

	private void Awake () {
		T = transform;
	}
	
	private IEnumerator Start () {
		if (selfInit) {
			for (int i = 0; i < 5; i++) {
                GameObject go = MonoBehaviour.Instantiate(trackSectionPrefabs[0]) as GameObject;
				go.SetActiveRecursively(false);
				inactiveTrackSections.Add(go.GetComponent<TrackSection>());
			}
			// Destroyed a second later; the copies stay hidden until Create.
			Destroy(gameObject, 1f);
			Preloader.ready = true;
		}
		
		yield return 0;
	}
	
	/// <summary>
	/// Only hides lanes: each switch turns one lane off for the three types without it, and TRIPLE
	/// hides none. MIDDLE, for example, hits the first two switches and keeps only the middle.
	/// </summary>
	public void SetType (TrackPiece type) {
		switch(type) {
		case TrackPiece.LEFT_MIDDLE:
		case TrackPiece.MIDDLE:
		case TrackPiece.LEFT:
				right.SetActiveRecursively(false);
			break;
		}
		
		switch(type) {
		case TrackPiece.MIDDLE_RIGHT:
		case TrackPiece.RIGHT:
		case TrackPiece.MIDDLE:
				left.SetActiveRecursively(false);
			break;
		}
		
		switch(type) {
		case TrackPiece.LEFT_RIGHT:
		case TrackPiece.RIGHT:
		case TrackPiece.LEFT:
				middle.SetActiveRecursively(false);
			break;
		}
		
		sectionType = type;
	}
	
	private void Deactivate () {
		DeactivateTrack(this);
	}
	
	/// <summary>
	/// NONE hides every start cap. Otherwise a lane's start cap goes off when prev is one of the
	/// three types listed for it: LEFT_MIDDLE, LEFT_RIGHT or LEFT for lane 0, LEFT_MIDDLE, MIDDLE
	/// or MIDDLE_RIGHT for lane 1, LEFT_RIGHT, MIDDLE_RIGHT or RIGHT for lane 2. A LEFT_MIDDLE
	/// after LEFT_RIGHT, say, loses only its left cap.
	/// </summary>
	public void SetPrevious (TrackPiece prev) {
		if (prev == TrackPiece.NONE) {
			foreach (GameObject start in starts) {
				start.active = false;
			}
			return;
		}
		
		switch (sectionType) {
		case TrackPiece.LEFT:
			if (prev == TrackPiece.LEFT_MIDDLE || prev == TrackPiece.LEFT_RIGHT || prev == TrackPiece.LEFT) {
				starts[0].active = false;
			}
			break;
		case TrackPiece.LEFT_MIDDLE:
			if (prev == TrackPiece.LEFT_MIDDLE || prev == TrackPiece.LEFT_RIGHT || prev == TrackPiece.LEFT) {
				starts[0].active = false;
			}
			if (prev == TrackPiece.LEFT_MIDDLE || prev == TrackPiece.MIDDLE || prev == TrackPiece.MIDDLE_RIGHT) {
				starts[1].active = false;
			}
			break;
		case TrackPiece.LEFT_RIGHT:
			if (prev == TrackPiece.LEFT_MIDDLE || prev == TrackPiece.LEFT_RIGHT || prev == TrackPiece.LEFT) {
				starts[0].active = false;
			}
			if (prev == TrackPiece.LEFT_RIGHT || prev == TrackPiece.MIDDLE_RIGHT || prev == TrackPiece.RIGHT) {
				starts[2].active = false;
			}
			break;
		case TrackPiece.MIDDLE:
			if (prev == TrackPiece.LEFT_MIDDLE || prev == TrackPiece.MIDDLE || prev == TrackPiece.MIDDLE_RIGHT) {
				starts[1].active = false;
			}
			break;
		case TrackPiece.MIDDLE_RIGHT:
			if (prev == TrackPiece.LEFT_MIDDLE || prev == TrackPiece.MIDDLE || prev == TrackPiece.MIDDLE_RIGHT) {
				starts[1].active = false;
			}
			if (prev == TrackPiece.LEFT_RIGHT || prev == TrackPiece.MIDDLE_RIGHT || prev == TrackPiece.RIGHT) {
				starts[2].active = false;
			}
			break;
		case TrackPiece.RIGHT:
			if (prev == TrackPiece.LEFT_RIGHT || prev == TrackPiece.MIDDLE_RIGHT || prev == TrackPiece.RIGHT) {
				starts[2].active = false;
			}
			break;
		case TrackPiece.TRIPLE:
			if (prev == TrackPiece.LEFT_MIDDLE || prev == TrackPiece.LEFT_RIGHT || prev == TrackPiece.LEFT) {
				starts[0].active = false;
			}
			if (prev == TrackPiece.LEFT_MIDDLE || prev == TrackPiece.MIDDLE || prev == TrackPiece.MIDDLE_RIGHT) {
				starts[1].active = false;
			}
			if (prev == TrackPiece.LEFT_RIGHT || prev == TrackPiece.MIDDLE_RIGHT || prev == TrackPiece.RIGHT) {
				starts[2].active = false;
			}
			break;
		}
	}
	
	/// <summary>
	/// Same rule as SetPrevious for the end caps, judged against the next type: a TRIPLE before
	/// MIDDLE_RIGHT turns off endings 1 and 2 and keeps its left one.
	/// </summary>
	public void SetNext (TrackPiece next) {
		if (next == TrackPiece.NONE) {
			foreach (GameObject ending in endings) {
				ending.active = false;
			}
			return;
		}
		
		switch (sectionType) {
		case TrackPiece.LEFT:
			if (next == TrackPiece.LEFT_MIDDLE || next == TrackPiece.LEFT_RIGHT || next == TrackPiece.LEFT) {
				endings[0].active = false;
			}
			break;
		case TrackPiece.LEFT_MIDDLE:
			if (next == TrackPiece.LEFT_MIDDLE || next == TrackPiece.LEFT_RIGHT || next == TrackPiece.LEFT) {
				endings[0].active = false;
			}
			if (next == TrackPiece.LEFT_MIDDLE || next == TrackPiece.MIDDLE || next == TrackPiece.MIDDLE_RIGHT) {
				endings[1].active = false;
			}
			break;
		case TrackPiece.LEFT_RIGHT:
			if (next == TrackPiece.LEFT_MIDDLE || next == TrackPiece.LEFT_RIGHT || next == TrackPiece.LEFT) {
				endings[0].active = false;
			}
			if (next == TrackPiece.LEFT_RIGHT || next == TrackPiece.MIDDLE_RIGHT || next == TrackPiece.RIGHT) {
				endings[2].active = false;
			}
			break;
		case TrackPiece.MIDDLE:
			if (next == TrackPiece.LEFT_MIDDLE || next == TrackPiece.MIDDLE || next == TrackPiece.MIDDLE_RIGHT) {
				endings[1].active = false;
			}
			break;
		case TrackPiece.MIDDLE_RIGHT:
			if (next == TrackPiece.LEFT_MIDDLE || next == TrackPiece.MIDDLE || next == TrackPiece.MIDDLE_RIGHT) {
				endings[1].active = false;
			}
			if (next == TrackPiece.LEFT_RIGHT || next == TrackPiece.MIDDLE_RIGHT || next == TrackPiece.RIGHT) {
				endings[2].active = false;
			}
			break;
		case TrackPiece.RIGHT:
			if (next == TrackPiece.LEFT_RIGHT || next == TrackPiece.MIDDLE_RIGHT || next == TrackPiece.RIGHT) {
				endings[2].active = false;
			}
			break;
		case TrackPiece.TRIPLE:
			if (next == TrackPiece.LEFT_MIDDLE || next == TrackPiece.LEFT_RIGHT || next == TrackPiece.LEFT) {
				endings[0].active = false;
			}
			if (next == TrackPiece.LEFT_MIDDLE || next == TrackPiece.MIDDLE || next == TrackPiece.MIDDLE_RIGHT) {
				endings[1].active = false;
			}
			if (next == TrackPiece.LEFT_RIGHT || next == TrackPiece.MIDDLE_RIGHT || next == TrackPiece.RIGHT) {
				endings[2].active = false;
			}
			break;
		}
	}
}
