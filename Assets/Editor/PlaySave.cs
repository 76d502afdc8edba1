using UnityEngine;
using System.Collections.Generic;
using UnityEditor;
using System;

[CustomEditor(typeof(PlaySaveComponent))]
internal class PlaySave : Editor {
	private PlaySaveComponent _target;
	/// <summary>
	/// Static so that every open inspector feeds and reads one shared list, which outlives any
	/// single editor instance.
	/// </summary>
	private static List <CompObj> components = new List<CompObj>();
	private static List <Component> components_got = new List<Component>();
	private static bool prev_play = false;
	private PlaySaveComponent prev_target;
	private bool first_frame;
	private static EditorApplication.CallbackFunction update_func;

	public void Awake(){
		_target = target as PlaySaveComponent;
		// The delegate is kept so the same instance that was added to EditorApplication.update is
		// the one referenced later.
		update_func = new EditorApplication.CallbackFunction(Update);
		EditorApplication.update += update_func;
	}

	public void OnDestroy(){
		EditorApplication.update -= Update;
	}

	public void Update(){
		_target = target as PlaySaveComponent;

		//If it just starts playing
		if(!prev_play && EditorApplication.isPlaying){
			components.Clear();
			components_got.Clear();
		}

		//If before it was playing and now it will change
		if(prev_play && !EditorApplication.isPlayingOrWillChangePlaymode){
			// This is set while play mode is still ending, and acted on only once isPlaying is
			// false, so OnApplicationQuit works on the edit-mode objects.
			quit = true;
		}

		//If is editor and quit was set to true
		if(!EditorApplication.isPlaying && quit){
			quit = false;
			OnApplicationQuit();
		}

		prev_play = EditorApplication.isPlaying;

		if(EditorApplication.isPlaying){
			if(_target == null)
				return;

			//If the PlaySaveComponent is new, reset the first_frame flag
			if(_target != prev_target)
				first_frame = true;

			//Get the components in the gameobject
			Component[] comps = _target.GetComponents(typeof(Component));

			//Iterate them
			for(int i=0;i<comps.Length;i++){

				//If the component is not in the list and its not itself
				if(!components_got.Contains(comps[i]) && !_target.added_runtime && comps[i]!=_target){

					//Add it to the list
					CompObj c = new CompObj(comps[i],_target.gameObject,_target.num_comp);
					if(_target.always_save)
						c.save=true;
					components.Add(c);
					components_got.Add(comps[i]);

					//If it is not the first frame, set to changed
					if(!first_frame)
						c.changed=true;
				}
			}

			first_frame=false;

			//Iterate the list of components, not deleted
			for(int i=0;i<components.Count;i++){
				if(components[i].comp != null)
					components[i].UpdateValues();
				else{
					components.Remove(components[i]);
					// Step back so that the element shifted into this slot is not skipped.
					i--;
				}
			}
		}else{
			// In edit mode each PlaySaveComponent is numbered by its position in
			// FindObjectsOfType. OnApplicationQuit matches play-mode entries back to scene objects
			// by this number, so it relies on the same order being returned after play stops.
			PlaySaveComponent[] psc = (PlaySaveComponent[])FindObjectsOfType(typeof(PlaySaveComponent));
			for(int i=0;i<psc.Length;i++)
				psc[i].num_comp = i;
		}

		prev_target=_target;
	}

	public override void OnInspectorGUI(){
		EditorGUIUtility.LookLikeControls(140f,100f);

		// Before anything has been tracked, only the always-save toggle is offered.
		if(components.Count==0 && !_target.added_runtime){
			_target.always_save=EditorGUILayout.Toggle("Always save changes",_target.always_save);
			return;
		}

		int changed=0,save=0;

		//Count number of changed components in the gameobjects
		for(int i=0;i<components.Count;i++){
			if(components[i].go != _target.gameObject)
				continue;
			if(components[i].changed)
				changed++;
			if(components[i].changed && components[i].save)
				save++;
		}

		//If there are no components changed then return
		if(changed == 0 && !_target.added_runtime)
			return;

		//If it is playing
		if(EditorApplication.isPlaying){
			EditorGUILayout.BeginVertical("Button");
			//If it was added at run time show at meesage
			if(_target.added_runtime){
				GUIStyle wordwrap = new GUIStyle();
				wordwrap.wordWrap = true;
				EditorGUIUtility.LookLikeControls(Screen.width,Screen.width);
				EditorGUILayout.TextArea("Cannot save because when PlaySave is added while playing. For more information see the readme",wordwrap);
				EditorGUIUtility.LookLikeControls();
				EditorGUILayout.EndVertical();
				return;
			}

			//If there are changes
			if(changed > 1){

				//If all are saved show don't save, else show save all
				if(save == changed){
					if(GUILayout.Button("Don't save"))
						for(int i=0;i<components.Count;i++)
							if(components[i].go == _target.gameObject) components[i].save=false;
				}else{
					if(GUILayout.Button("Save all"))
						for(int i=0;i<components.Count;i++)
							if(components[i].go == _target.gameObject) components[i].save=true;
				}
			}

			EditorGUILayout.Space();

			for(int i=0;i<components.Count;i++){
				var c=components[i];
				if(c.go == _target.gameObject && c.changed)
					c.save=EditorGUILayout.Toggle(c.comp.GetType().Name,c.save);
			}

			EditorGUILayout.EndVertical();
		}else{
			
			_target.always_save=EditorGUILayout.Toggle("Always save changes",_target.always_save);

			if(_target.dont_show_restore)
				return;

			EditorGUILayout.BeginVertical("Button");

			if(changed > 1)
				if(GUILayout.Button("Discard all changes"))
					components.Clear();

			//For every component
			for(int i=0;i<components.Count;i++){
				var c = components[i];

				//If the component does not exist, remove
				if(c.comp == null){
					components.Remove(c);
					i--;
					continue;
				}

				if(!c.changed || c.go != _target.gameObject)
					continue;

				EditorGUILayout.BeginHorizontal();    
				EditorGUILayout.PrefixLabel(c.comp.GetType().Name);
				EditorGUILayout.Space();
				if(GUILayout.Button("Restore")){
					// Records the component's state first, so the restore can be undone.
					Undo.RegisterUndo(c.comp,"PlaySave restore "+c.comp.GetType().Name);
					c.save=true;
					c.RestoreValues();
					components.Remove(c);
					i--;
				}
				EditorGUILayout.Space();
				if(GUILayout.Button("Discard")){
					components.Remove(c);
					i--;
				}
				EditorGUILayout.EndHorizontal();
			}
			EditorGUILayout.EndVertical();
		}
		
		EditorGUIUtility.LookLikeControls();
	}

	//Check if the component has to be removed
	private static bool RemoveComp(CompObj c){
		// Returns false only for changed but unsaved entries, so RemoveAll keeps just those for
		// the Restore and Discard buttons shown after play.
		if(!c.save && c.changed)
			return false;
		return true;
	}

	//Remove all deleted components
	private void DeleteRuntimes(){
		for(int i=0;i<components.Count;i++)
			if(components[i].go.GetComponent<PlaySaveComponent>() == null){
				components.Remove(components[i]);
				i--;
			}
	}

	static bool quit = false;

	public void OnApplicationQuit(){
		PlaySaveComponent[] psc = (PlaySaveComponent[])FindObjectsOfType(typeof(PlaySaveComponent));
		bool should_save = false;

		//For every component changed
		for(int i=0;i<components.Count;i++){

			//If it should save
			if(components[i].save){
				should_save=true;
				break;
			}
		}

		//If one should save
		if(should_save){

			//For every object with playsave
			for(int i=0;i<psc.Length;i++){

				//Get the components of the gameobject
				Component[] comps = psc[i].GetComponents<Component>();

				//Register the undo
				foreach(var co in comps)
					Undo.RegisterUndo(co,"PlaySave");
			}
		}

		_target = target as PlaySaveComponent;
		
		for(int i=0;i<components.Count;i++){
			bool found = false;

			//If it is changed
			if(components[i].changed){

				//Iterate the objs with PlaySaveComponent attached
				foreach(PlaySaveComponent obj in psc)
					//If the same number then the same gameobject
					if(obj.num_comp == components[i].num_comp){

						found=true;

						//Same gameobject
						Component comp = obj.GetComponent(components[i].comp.GetType());
						//If the component was rempved/deleted
						if(comp == null){
							if(components[i].save){
								//Create it
								comp = obj.gameObject.AddComponent(components[i].comp.GetType().Name);
							}else{
								//Remove from the list
								components.RemoveAt(i);i--;
								break;
							}
						}
						//Assign
						components[i].comp = obj.GetComponent(components[i].comp.GetType());
						break;
					}

				//If not found the gameobject
				if(!found){
					//Remove the ones that are not located in the same posiiont
					components.RemoveAt(i);i--;
				}
			}
		}
		
		//Restore all values
		for(int i=0;i<components.Count;i++)
			components[i].RestoreValues();

		//Remove the deleted components
		components.RemoveAll(RemoveComp);

		// Cleared so that the next play session detects components from scratch.
		components_got.Clear();
	}
}
