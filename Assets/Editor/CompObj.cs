using UnityEditor;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

internal class CompObj {
	
	public Component comp;
	public GameObject go;
	private PropertyInfo cur_prop = null;
	public int num_comp;
	private Dictionary<PropertyInfo, object> m_Values = new Dictionary<PropertyInfo, object>();
	private Dictionary<FieldInfo, object> m_Values_fields = new Dictionary<FieldInfo, object>();
	public bool save;
	private List<string> ignored_properties = new List<string> ();
	public bool changed = false;


	public CompObj(Component _comp, GameObject _go, int _num_comp)
	{
		comp = _comp;
		go = _go;
		save = false;
		num_comp = _num_comp;
		
		UpdateValuesFirst();
	}


	
	
	public void UpdateValuesFirst()
	{
		List<PropertyInfo> property_infos = GetProperties(comp);
		
		foreach(var property_info in property_infos)
		{
			m_Values[property_info] = property_info.GetValue(comp, null);
		}


		List<FieldInfo> field_infos = GetFields(comp);
		foreach(var field_info in field_infos)
		{
			m_Values_fields[field_info] = field_info.GetValue(comp);
		}
	}

	
	public void UpdateValues()
	{

		List<PropertyInfo> property_infos = GetProperties(comp);
		
		foreach(var property_info in property_infos)
		{
			object prev = m_Values[property_info];
			m_Values[property_info] = property_info.GetValue(comp, null);
			if(object.Equals(m_Values[property_info], prev) == false && changed == false)
			{
				changed = true;

				if(m_Values[property_info] is System.Array && prev != null)
				{
					changed = false;
					ArrayList initial_array = new ArrayList((System.Array)prev);
					ArrayList new_array = new ArrayList((System.Array)m_Values[property_info]);

					if(initial_array.Count != new_array.Count)
					{
						changed = true;
					}
					else
					{
						for(int i = 0; i < initial_array.Count; i++)
						{
							if(!object.Equals(initial_array[i], new_array[i]))
							{
								changed = true;
							}
						}
					}
				}


				if(m_Values[property_info] is ArrayList && prev != null)
				{
					changed = false;
					ArrayList initial_array = (ArrayList)prev;
					ArrayList new_array = (ArrayList)m_Values[property_info];
					
					if(initial_array.Count != new_array.Count)
					{
						changed = true;
					}
					else
					{
						for(int i = 0; i < initial_array.Count; i++)
						{
							if(!object.Equals(initial_array[i], new_array[i]))
							{
								changed = true;
							}
						}
					}
				}


			}
		}


		List<FieldInfo> field_infos = GetFields(comp);		
		foreach(var field_info in field_infos)
		{
			object prev = m_Values_fields[field_info];
			m_Values_fields[field_info] = field_info.GetValue(comp);
			if(object.Equals(m_Values_fields[field_info], prev) == false)
			{
				changed = true;
			}
		}

	}
	
	private bool IsCurrentProperty(string comp_find, string prop_name_find)
	{
		if(comp.GetType().Name == comp_find && cur_prop.Name == prop_name_find)
		{
			return true;
		}
		
		return false;
	}
	
	private Vector3 VectorRound(Vector3 ls)
	{
		float precision = 1e09f;
		ls.x = (Mathf.Floor(ls.x * precision))/precision;
		ls.y = (Mathf.Floor(ls.y * precision))/precision;
		ls.z = (Mathf.Floor(ls.z * precision))/precision;
		
		return ls;
	}

	public void RestoreValues()
	{
		if(save == false){return;}


		List<PropertyInfo> property_infos = GetProperties(comp);
		
		foreach(var property_info in property_infos)
		{
			if(property_info.CanWrite == false){continue;}

			cur_prop = property_info;
			
			if(m_Values.ContainsKey(property_info) == false)
			{
				Debug.LogError("Unknown value: " + property_info.Name + ". Unable to restore this property. For more information read the readme.txt");
				continue;
			}

			
			if(IsCurrentProperty("Transform", "localScale"))
			{
				m_Values[property_info] = VectorRound((Vector3)m_Values[property_info]);
			}
			
			if(IsCurrentProperty("Transform", "eulerAngles"))
			{
				Vector3 ls = (Vector3)m_Values[property_info];
				
				ls.x = (ls.x + 360.0f) % 360.0f;
				ls.y = (ls.y + 360.0f) % 360.0f;
				ls.z = (ls.z + 360.0f) % 360.0f;

				ls = VectorRound(ls);
				m_Values[property_info] = ls;
			}
			

			property_info.SetValue(comp,m_Values[property_info],null);
		}


		List<FieldInfo> field_infos = GetFields(comp);
		foreach(var field_info in field_infos)
		{
			if(field_info.IsPrivate){continue;}
			field_info.SetValue(comp, m_Values_fields[field_info]);
		}

		#if UNITY_EDITOR
		EditorUtility.SetDirty(comp);
		#endif
	}




	private void Except(string property_name)
	{
		ignored_properties.Add(property_name);
	}
	

	private List<PropertyInfo> GetProperties(Component component)
	{
		ignored_properties.Clear();
		ignored_properties = new List<string>();
		List<PropertyInfo> property_infos = new List<PropertyInfo> ();
		
		foreach (var property_info in typeof(Component).GetProperties())
		{
			ignored_properties.Add(property_info.Name);
		}


		foreach (var property_info in component.GetType().GetProperties())
		{
			if(property_info.CanWrite == false)
			{
				ignored_properties.Add(property_info.Name);
				continue;
			}

		}

		
		switch(comp.GetType().Name)
		{
			
		case "MeshRenderer":
			Except("materials");
			Except("material");
			break;
		case "MeshFilter":
			Except("mesh");
			break;
		case "SkinnedMeshRenderer":
			Except("mesh");
			break;
		case "Camera":
			Except("pixelHeight");
			Except("pixelWidth");
			Except("aspect");
			Except("pixelRect");
			Except("projectionMatrix");
			Except("worldToCameraMatrix");
			break;
		case "Rigidbody":
			Except("position");
			Except("Bounds");
			Except("velocity");
			Except("angularVelocity");
			Except("rotation");
			break;
		case "BoxCollider":
			Except("material");
			break;
		case "SphereCollider":
			Except("material");
			break;
		case "CapsuleCollider":
			Except("material");
			break;
		case "MeshCollider":
			Except("material");
			break;
		case "WheelCollider":
			Except("material");
			break;
		case "AudioSource":
			Except("minVolume");
			Except("maxVolume");
			Except("rolloffFactor");
			Except("minVolume");
			Except("minVolume"); 
			break;
		}

		
			
		
		foreach (var property_info in component.GetType().GetProperties())
		{
			if(ignored_properties.Contains(property_info.Name))
				continue;
	
			property_infos.Add(property_info);
		}	
		
		return property_infos;
	}
	
	private List<FieldInfo> GetFields(Component component)
	{
		List<string> field_temp = new List<string> ();
		List<FieldInfo> field_infos = new List<FieldInfo> ();
		
		foreach (var field_info in typeof(Component).GetFields())
		{
			field_temp.Add(field_info.Name);
		}
		
		foreach (var field_info in component.GetType().GetFields())
		{
			if(field_temp.Contains(field_info.Name) || field_info.IsPrivate)
				continue;
			
			field_infos.Add(field_info);
		}
		
		return field_infos;
	}
}
