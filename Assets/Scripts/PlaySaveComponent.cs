using UnityEngine;

/// <summary>
/// Marks a GameObject whose component changes made while playing the PlaySave inspector tracks
/// and can keep when play stops. Holds only the settings and bookkeeping that inspector uses.
/// </summary>
[ExecuteInEditMode]
public class PlaySaveComponent : MonoBehaviour {
	// Set by the user through the inspector; serialized so it survives entering and leaving play.
	public bool always_save = false;
	public bool dont_show_restore = false;

	// Numbered by the inspector in edit mode, serialized so the play-mode copy keeps the number
	// that matches it back to its edit-mode object when play stops.
	[HideInInspector]
	public int num_comp = 0;

	// True once Awake has run in edit mode. Serialized, so a component saved with the scene keeps
	// it in play mode, while one added during play starts from the default false.
	[SerializeField, HideInInspector]
	private bool added_in_edit_mode = false;

	/// <summary>
	/// True only while playing, for a component that was added during play (its changes cannot be
	/// matched to an edit-mode object).
	/// </summary>
	public bool added_runtime {
		get { return Application.isPlaying && !added_in_edit_mode; }
	}

	void Awake(){
		if(!Application.isPlaying)
			added_in_edit_mode = true;
	}
}
