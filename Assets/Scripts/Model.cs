/*
 * Loads JSON config text from Resources/Config, layers named "skins" of default values onto it,
 * converts the loose values JsonFx produces into Unity and CLR types, and gives subclasses
 * load/save hooks. The static constructor reads the Skins file once and resolves each skin's
 * "parents" chain into a flat table. SkinJson then copies skin keys into any JSON object that
 * lists "skins", recursing through nested objects and arrays. The Convert* helpers read values out
 * of those tables, and LoadFromJson/SaveToJson call the virtual hooks in a fixed order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using JsonFx.Json;

public class Model {
	public static string currentDir;
	public static string contentDir;
	public static string configDir;

	/// <summary>
	/// Skin name to Hashtable of default key/values, flattened by BindSkins so each entry already
	/// holds its parents' keys; SkinJson reads from it.
	/// </summary>
	public static Hashtable skins;

	public Model () {
	}

	/// <summary>
	/// Runs before the first use of any static member, so Skins is loaded and bound before SkinJson
	/// or LoadSkinnedJsonFile can run.
	/// </summary>
	static Model() {
		LoadSkins();
	}
		

	static void LoadSkins() {
		skins = (Hashtable) LoadJsonFile( "Skins" );
		BindSkins( skins );
	}

	/// <summary>
	/// Only the inner skin tables change here, not the outer table being enumerated, so the foreach
	/// over skins.Keys stays valid.
	/// </summary>
	public static void BindSkins( Hashtable skins ) {
		foreach ( string skinName in skins.Keys ) {
			Hashtable skin = (Hashtable) skins[ skinName ];
			BindSkin( skins, skinName, skin );
		} 
	}

	/// <summary>
	/// Parents are merged recursively, and "parents" is removed first, so a skin already bound
	/// returns at once when reached again as someone's parent. Parents are applied last to first
	/// and only fill keys that are missing or null. With parents "a b", where a has color red and b
	/// has color blue, b is applied first and the skin gets blue.
	/// </summary>
	public static void BindSkin( Hashtable skins, string skinName, Hashtable skin ) {
		if ( !skin.Contains( "parents" ) ) {
			return;
		}
        string parents = (string) skin[ "parents" ];
        skin.Remove( "parents" );
        string[] par = parents.Split( ' ' );
        System.Array.Reverse( par );
        foreach ( string parentName in par) {
            // Split on single spaces gives empty entries for doubled or edge spaces, such as "a
            // b".
            if ( parentName == string.Empty ) { continue; }
            if ( !skins.Contains( parentName ) ) {
                Debug.Log( "BindSkin skin " + skinName + " has undefined parent " + parentName );
                continue;
            }
            Hashtable parentSkin = (Hashtable) skins[ parentName ];
            // Binds the parent before copying from it, so grandparent keys come along too.
            BindSkin( skins, parentName, parentSkin );
            foreach ( string key in parentSkin.Keys ) {
                if ( skin.Contains( key ) ) {
                    // A key the skin sets explicitly to null still counts as unset and is filled
                    // from the parent.
                    if ( skin[ key ] != null ) {
                        continue;
                    }
                }
                skin[ key ] = parentSkin[ key ];
            }
		}
	}
	
	public static object LoadSkinnedJsonFile( string fileName ) {
		object json = LoadJsonFile( fileName );
		SkinJson( json );
		return json;
	}

	/// <summary>
	/// Walks a deserialized tree in place. Unlike BindSkin, a key already present in the object is
	/// kept even when its value is null, and the last listed skin wins. Skin values are assigned by
	/// reference, so nested tables end up shared between the skin and every object that uses it.
	/// </summary>
	public static void SkinJson( object json) {
		if ( json == null ) { return; }
		// Scalars such as strings and numbers are leaves and are left as they are.
		if ( json.GetType() != typeof( Hashtable ) && !json.GetType().IsArray ) { return; }

		object[] objs = null;
		if ( json.GetType() == typeof( Hashtable) ) {
			Hashtable h = (Hashtable) json;
			if ( h.Contains( "skins" ) ) {
				string skins = (string) h[ "skins" ];
				h.Remove( "skins" );
				string[] skinNames = skins.Split( ' ' );
				System.Array.Reverse( skinNames ); // we process from last to first
				foreach (string skinName in skinNames) {
					if ( !Model.skins.Contains( skinName ) ) {
						Debug.Log( "Json hashtable missing skin " + skinName );
						continue;
					}
					Hashtable skin = (Hashtable) Model.skins[ skinName ];
					foreach ( string skinKey in skin.Keys ) {
						if ( h.Contains( skinKey ) ) { continue; }
						h[ skinKey ] = skin[ skinKey ];
					}
				}
			}
			// Values are copied into an array before recursing, and the recursion only mutates
			// child tables, not h's key set.
			ICollection vals = h.Values;
			objs = new object[ vals.Count ];
			vals.CopyTo( objs, 0 );
		} else if ( json.GetType().IsArray ) {
			objs = (object[]) json;
		}
		foreach ( object obj in objs ) {
			if ( obj == null ) { continue; }
			if ( obj.GetType() == typeof(Hashtable) ) {
				SkinJson( obj );
			} else if ( obj.GetType().IsArray ) {
				// An array nested in an array is unrolled one level, and each element goes back
				// through SkinJson, which handles both tables and arrays.
				object[] objs2 = (object[]) obj;
				foreach ( object obj2 in objs2 ) {
					SkinJson( obj2 );
				}
			}
		}
	}

	/// <summary>
	/// Logs parse failures and returns null instead of throwing. JsonToArray, by contrast, lets
	/// exceptions propagate.
	/// </summary>
	public static Hashtable JsonToHashtable( string jsonString ) {
		JsonReader reader = new JsonReader( jsonString );
		object json = null;
		try {
			json = reader.Deserialize();
		} catch ( JsonDeserializationException e ) {
			Debug.Log( "JSON ERROR: " + e.Message + " : " + jsonString );
		} catch ( Exception e ) {
			Debug.Log( "WEIRD ERROR: " + e.Message + " : " + jsonString );
		}
		return (Hashtable) json;
	}
	
	public static object[] JsonToArray( string jsonString ) {
		JsonReader reader = new JsonReader( jsonString );
		return (object[]) reader.Deserialize();
	}
	
	/// <summary>
	/// The name is relative to Resources/Config without an extension.
	/// </summary>
	public static object LoadJsonFile( string fileName ) {
		// Returns null when the asset is missing. Otherwise it returns whatever JsonFx builds:
		// Hashtable for objects, object[] for arrays, or a scalar.
		Debug.Log( "LoadJsonFile " + fileName );
		TextReader fileReader = null;
		TextAsset textAsset = (TextAsset) Resources.Load("Config/" + fileName, typeof(TextAsset));
		Debug.Log( "LoadJsonFile textAsset " + textAsset );
		if ( textAsset != null ) { fileReader = new StringReader(textAsset.text); }

		object data = null;
		if ( fileReader == null ) {
			Debug.Log( "LoadJsonFile null textReader for " + fileName );
		} else {
			JsonReader reader = new JsonReader( fileReader );
			data = reader.Deserialize<object>();
			Debug.Log( "LoadJsonFile got data " + data );
		}
		return data;
	}
	
	public static bool SaveJsonFile( string fileName, object data ) {
		// Writes to the same folder LoadJsonFile reads from, adding ".json", so the saved name can
		// be passed back to LoadJsonFile unchanged. Any IO or serialization error is logged and
		// reported as false.
		string path = Path.Combine( Application.dataPath, "Resources/Config/" + fileName + ".json" );
		try {
			using ( StreamWriter fileWriter = new StreamWriter( path ) ) {
				new JsonWriter( fileWriter ).Write( data );
			}
		} catch ( Exception e ) {
			Debug.Log( "SaveJsonFile error " + e.Message + " : " + path );
			return false;
		}
		return true;
	}
		
	// Resourse-Text

	public static string[] GetTextResourceLines (string textResourceName) {

		List<string> lines = new List<string> ();
		string line;
		
		// Unlike LoadJsonFile, the name is relative to Resources itself, with no "Config/" prefix.
		// Empty text yields an empty array.
		TextAsset textAsset = (TextAsset) Resources.Load(textResourceName, typeof(TextAsset));
		System.IO.StringReader textStream = new System.IO.StringReader (textAsset.text);
		while ((line = textStream.ReadLine ()) != null) {
			lines.Add (line);
		}
		textStream.Close ();
		if (lines.Count > 0) {
			return lines.ToArray ();
		}
		else {
			return new string[0];
		}
	}

	/// Conversions
	/// Parameter-Konvertierung
	
	public static string ConvertToString( object obj ) {
		if ( obj == null ) { return string.Empty; }
		string s;
		if ( obj is string ) {
			s = (string) obj;
		} else {
			s = obj.ToString();
		}
		if ( s == null ) { s = string.Empty; }
		return s;
	}
	
	/// <summary>
	/// Floats and doubles are truncated toward zero, so 2.9 gives 2 and -2.9 gives -2. Strings use
	/// int.TryParse, so "3.5" or "abc" give 0.
	/// </summary>
	public static int ConvertToInt32( object obj ) {
		if ( obj == null ) { return 0; }
		if ( obj is Int32 )   { return (Int32) obj; }
		if ( obj is float )  { return (Int32) (float) obj; }
		if ( obj is double ) { return (Int32) (double) obj; }
		if ( obj is bool )   { return (((bool) obj) ? 1 : 0); }
		string s = (string) obj;
		if ( s == null ) { return 0; }
		int i = 0;
		if ( !int.TryParse( s, out i ) ) { i = 0; }
		return i;
	}

	/// <summary>
	/// Falls back in the same order as ConvertToInt32: null, a failed parse or a null string all
	/// give 0.
	/// </summary>
	public static float ConvertToSingle( object obj ) {
		if ( obj == null ) { return 0; }
		if ( obj is float )  { return (float) obj; }
		if ( obj is double ) { return (float) (double) obj; }
		if ( obj is Int32 )   { return (Int32) obj; }
		if ( obj is bool )   { return (((bool) obj) ? 1f : 0f); }
		string s = (string) obj;
		if ( s == null ) { return 0; }
		float f = 0;
		if ( !float.TryParse( s, out f ) ) { f = 0; }
		return f;
	}
	
	public static double ConvertToDouble( object obj ) {
		if ( obj == null ) { return 0; }
		if ( obj is double ) { return (double) obj; }
		if ( obj is float )  { return (float) obj; }
		if ( obj is Int32 )   { return (Int32) obj; }
		if ( obj is bool )   { return (((bool) obj) ? 1d : 0d); }
		string s = (string) obj;
		if ( s == null ) { return 0; }
		double d = 0;
		if ( !double.TryParse( s, out d ) ) { d = 0; }
		return d;
	}
	
	public static string ConvertBoolToString( bool val ) {
		return ( val ? "true" : "false" );
	}

	/// <summary>
	/// String matching ignores case: "Yes", "T" and "1" give true, while "no", "2" and any other
	/// text give false. Non-string objects of other types give false.
	/// </summary>
	public static bool ConvertToBool( object obj ) {
		if ( obj == null ) { return false; }
		if ( obj is bool )   { return (bool) obj; }
		if ( obj is Int32 )   { return ( ((Int32) obj) != 0 ); }
		if ( obj is float )  { return ( ((float) obj) != 0 ); }
		if ( obj is double ) { return ( ((double) obj) != 0 ); }
		if ( !( obj is string ) ) { return false; }
		string s = (string) obj;
		if ( s == null || s == string.Empty ) { return false; }
		string s2 = s.ToLower();
		return s2 == "true" || s2 == "t" || s2 == "yes" || s2 == "y" || s2 == "1";
	}
	
	/// <summary>
	/// Enum.Parse is case-sensitive and throws on names the enum does not define.
	/// </summary>
	public static EnumType ConvertToEnum<EnumType>(object obj) {
		string s = (string) obj;
		return (EnumType) Enum.Parse( typeof(EnumType), s );
	}

	/// <summary>
	/// Null elements become empty strings, so the result never holds null and has the same length
	/// as the input.
	/// </summary>
	public static string[] ConvertToStringArray( object obj ) {
		if ( obj == null ) { return new string[0]; }
		object[] objs = (object[]) obj;
		if ( objs == null || objs.Length == 0 ) { return new string[0]; }
		string[] a = new string[ objs.Length ];
		for ( int i = 0; i < a.Length; i++ ) {
			string s = (string) objs[i];
			if ( s == null ) { s = string.Empty; }
			a[i] = s;
		}
		return a;
	}
	
	/// <summary>
	/// Each name goes through ConvertToTexture, so missing textures leave null slots at their index
	/// instead of shrinking the array.
	/// </summary>
	public static Texture[] ConvertToTextureArray( object obj ) {
		if ( obj == null ) { return new Texture[0]; }
		object[] objs = (object[]) obj;
		if ( objs == null || objs.Length == 0 ) { return new Texture[0]; }
		string[] names = ConvertToStringArray( objs );
		Texture[] a = new Texture[ objs.Length ];
		for ( int i = 0; i < a.Length; i++ ) {
			a[i] = ConvertToTexture( names[i] );
		}
		return a;
	}
	
	/// <summary>
	/// GameObject.Find searches the scene by name and returns only active objects. A miss is logged
	/// and returned as null.
	/// </summary>
	public static GameObject ConvertToGameObject( object obj ) {
		if ( obj == null ) { return null; }
		string name = (string) obj;
		if ( name == null || name == string.Empty ) { return null; }
		GameObject go = GameObject.Find( name );
		if ( go == null ) {
			Debug.Log( "ConvertToGameObject got undefined GameObject name " + name );
		}
		return go;
	}
	
	public static GameObject[] ConvertToGameObjectArray( object obj ) {
		if ( obj == null ) { return new GameObject[0]; }
		object[] objs = (object[]) obj;
		if ( objs == null || objs.Length == 0 ) { return new GameObject[0]; }
		string[] names = ConvertToStringArray( objs );
		GameObject[] a = new GameObject[ objs.Length ];
		for ( int i = 0; i < a.Length; i++ ) {
			a[i] = ConvertToGameObject( names[i] );
		}
		return a;
	}
	
	/// <summary>
	/// Null when the name is empty, the object is not found, or it lacks the component.
	/// </summary>
	public static ComponentClass ConvertToComponent<ComponentClass>( object obj ) where ComponentClass : Component {
		if ( obj == null ) { return null; }
		GameObject go = ConvertToGameObject( obj );
		if ( go == null ) { return null; }
		return go.GetComponent<ComponentClass>();
	}
	
	public static ComponentClass[] ConvertToComponentArray<ComponentClass>( object obj ) where ComponentClass : Component {
		if ( obj == null ) { return new ComponentClass[0]; }
		object[] objs = (object[]) obj;
		if ( objs == null || objs.Length == 0 ) { return new ComponentClass[0]; }
		string[] names = ConvertToStringArray( objs );
		ComponentClass[] a = new ComponentClass[ objs.Length ];
		for ( int i = 0; i < a.Length; i++ ) {
			a[i] = ConvertToComponent<ComponentClass>( names[i] );
		}
		return a;
	}
	
	/// <summary>
	/// Null elements are replaced by new empty tables, so callers can index results without null
	/// checks.
	/// </summary>
	public static Hashtable[] ConvertToHashtableArray( object obj ) {
		if ( obj == null ) { return new Hashtable[0]; }
		object[] objs = (object[]) obj;
		if ( objs == null || objs.Length == 0 ) { return new Hashtable[0]; }
		Hashtable[] a = new Hashtable[ objs.Length ];
		for ( int i = 0; i < a.Length; i++ ) {
			Hashtable h = (Hashtable) objs[i];
			if ( h == null ) { h = new Hashtable(); }
			a[i] = h;
		}
		return a;
	}
	
	/// <summary>
	/// Produces the comma form that ConvertToSingleArray reads back, e.g. {1, 2.5} gives "1,2.5".
	/// </summary>
	public static string ConvertSingleArrayToString( float[] singleArray ) {
		string[] strings = new string[ singleArray.Length ];
		for ( int i = 0; i < singleArray.Length; i++ ) {
			strings[i] = System.Convert.ToString( singleArray[i] );
		}
		return string.Join( ",", strings );
	}

	/// <summary>
	/// Each comma-separated piece is parsed on its own, and bad pieces become 0, so "1,x,3" gives
	/// [1, 0, 3].
	/// </summary>
	public static int[] ConvertToInt32Array( object obj ) {
		if ( obj == null ) { return new int[0]; }
		string s = (string) obj;
		if ( s == null || s == string.Empty ) { return new int[0]; }
		string[] sa = s.Split(',');
		int[] ia = new int[ sa.Length ];
		for ( int i = 0; i < sa.Length; i++ ) {
			int n = 0;
			if ( !int.TryParse( sa[i], out n ) ) {
				n = 0;
			}
			ia[i] = n;
		}
		return ia;
	}
			
	public static float[] ConvertToSingleArray( object obj ) {
		if ( obj == null ) { return new float[0]; }
		string s = (string) obj;
		string[] sa = s.Split(',');
		float[] fa = new float[ sa.Length ];
		for ( int i = 0; i < sa.Length; i++ ) {
			float f = 0;
			if ( !float.TryParse( sa[i], out f ) ) {
				f = 0;
			}
			fa[i] = f;
		}
		return fa;
	}
	
	/// <summary>
	/// Keeps only time and value per key, joined as "t,v;t,v", so tangents are not preserved across
	/// a round trip.
	/// </summary>
	public static string ConvertCurveToString( AnimationCurve curve ) {
		if ( curve == null ) { return string.Empty; }
		List<string> ss = new List<string>();
		for ( int i = 0; i < curve.length; i++ ) {
            Keyframe kf = curve[ i ];
			ss.Add( kf.time + "," + kf.value );
		}
		return string.Join( ";", ss.ToArray() );
	}
	
	/// <summary>
	/// "0,0;1,1" gives two keys, (0,0) and (1,1). Pieces without exactly two numbers are logged and
	/// skipped, and unparsable numbers become 0.
	/// </summary>
	public static AnimationCurve ConvertToCurve( object obj ) {
		if ( obj == null ) { return null; }
		string s = (string) obj;
		if ( s == null || s == string.Empty ) { return null; }
		AnimationCurve curve = new AnimationCurve();
		string[] pairs = s.Split(';');
		if ( pairs.Length == 0 ) {
			curve.AddKey( 0, 0 );
			curve.AddKey( 1, 1 );
		} else {
			foreach ( string pair in pairs ) {
				string[] nums = pair.Split( ',' );
				if ( nums.Length != 2) {
					Debug.Log( "Bad pair of numbers '" + pair + "' in animation curve '" + s + "'." );
					continue;
				}
				float x = 0;
				if ( !float.TryParse( nums[0], out x ) ) { x = 0; }
				float y = 0;
				if ( !float.TryParse( nums[1], out y ) ) { y = 0; }
				Keyframe frame = new Keyframe( x, y );
				// Zero tangents make the curve flat at every key.
				frame.inTangent = 0;
				frame.outTangent = 0;
				curve.AddKey( frame );
			}
		}
		return curve;
	}
	
	public static string ConvertColorToString( Color color ) {
		return color.r + "," + color.g + "," + color.b + "," + color.a;
	}
	
	/// <summary>
	/// Accepts "r,g,b" or "r,g,b,a" as floats from 0 to 1, with alpha defaulting to 1, so "1,0,0"
	/// is opaque red. Any other count is logged and gives opaque black, the same as null or empty
	/// input.
	/// </summary>
	public static Color ConvertToColor( object obj ) {
		if ( obj == null ) { return Color.black; }
		string s = (string) obj;
		if ( s == null || s == string.Empty ) {
			return Color.black;
		}
		float r = 0;
		float g = 0;
		float b = 0;
		float a = 1;
		string[] nums = s.Split(',');
		if ( nums.Length == 3 || nums.Length == 4 ) {
			if ( !float.TryParse( nums[0], out r ) ) { r = 0; }
			if ( !float.TryParse( nums[1], out g ) ) { g = 0; }
			if ( !float.TryParse( nums[2], out b ) ) { b = 0; }
			if ( nums.Length == 4 && !float.TryParse( nums[3], out a ) ) { a = 1; }
		} else {
			Debug.Log( "ConvertToColor got wrong color format: " + s );
		}
		return new Color( r, g, b, a );
	}
	
	public static Texture ConvertToTexture( object obj ) {
		if ( obj == null ) { return null; }
		string s = (string) obj;
		if ( s == null || s == string.Empty ) { return null; }
		// "webcam" is a reserved name routed to World. Every other name is a Resources path.
		if ( s == "webcam" ) { return World.GetWebCamTexture(); }
		Texture t = (Texture) Resources.Load( s );
		if ( t == null ) {
			Debug.Log( "ConvertToTexture can't find texture named " + s );
		}
		return t;
	}

	public static Font ConvertToFont( object obj ) {
		if ( obj == null ) { return null; }
		string s = (string) obj;
		if ( s == null || s == string.Empty ) { return null; }
		Font font = (Font) Resources.Load( s );
		if ( font == null ) {
			Debug.Log("ConvertToFont can't find font named " + s);
		}
		return font;
	}

	public static GUISkin ConvertToGUISkin( object obj ) {
		if ( obj == null ) { return null; }
		string s = (string) obj;
		if ( s == null || s == string.Empty ) { return null; }
		GUISkin guiSkin = (GUISkin) Resources.Load( s );

		if ( guiSkin == null ) {
			Debug.Log("ConvertToGuiSkin can't find GUISkin named " + s);
		}
		return guiSkin;
	}
	
	/// <summary>
	/// Builds a new Material on each call, combining the font's glyph atlas with the given tint.
	/// </summary>
	public static Material ConvertToFontMaterial( Font font, Color color ) {
		Shader fontShader = Shader.Find("GUI/Text Shader");
		Texture fontTexture = font.material.mainTexture;
		Material fontMaterial = new Material( fontShader );
		fontMaterial.mainTexture = fontTexture;
		fontMaterial.color = color;
		return fontMaterial;
	}
	
	/// <summary>
	/// Sets a public field by name through reflection. FieldType.ToString gives the full name
	/// ("System.Single") while the value side uses the short Name ("Single"). A double value such
	/// as 2.5 is narrowed to 2.5f. Unlisted field types and missing fields (the "NULL" case) are
	/// logged and return false.
	/// </summary>
	public static bool LoadKey( object obj, string key, object value ) {
		Type type = obj.GetType();
		System.Reflection.FieldInfo field = type.GetField( key );
		string fieldTypeName = ( field == null ? "NULL" : field.FieldType.ToString() );
		string valueTypeName = ( value == null ? "NULL" : value.GetType().Name );
		switch( fieldTypeName ) {
		case "System.Single":
			float f = 0;
			switch( valueTypeName ) {
			case "Single":
				f = (float) value;
				break;
			case "Double":
				f = (float) (double) value;
				break;
			default:
				Debug.Log( "Model LoadKey obj " + obj + " key " + key + " value " + value + " type " + valueTypeName + " field " + field + " fieldTypeName " + fieldTypeName + " bad conversion" );
				return false;
			}
			field.SetValue( obj, f );
			break;
		case "System.String":
			string s = null;
			switch( valueTypeName ) {
			case "String":
				s = (string) value;
				break;
			case "NULL":
				s = null;
				break;
			default:
				Debug.Log( "Model LoadKey obj " + obj + " key " + key + " value " + value + " type " + valueTypeName + " field " + field + " fieldTypeName " + fieldTypeName + " bad conversion" );
				return false;
			}
			field.SetValue( obj, s );
			break;
		case "System.Object":
			field.SetValue( obj, value );
			break;
		default:
			Debug.Log( "Model LoadKey unknown key " + key + " " + fieldTypeName );
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// The table's "type" must equal typeName exactly, or nothing is loaded. Then
	/// OnBeforeLoadFromJson, LoadKeyValue for every key including "type" itself, and
	/// OnAfterLoadFromJson run in that order.
	/// </summary>
	public void LoadFromJson( string typeName, object json ) {
		
		Hashtable h = (Hashtable) json;
		
		if ( (string) h[ "type" ] != typeName ) {
			Debug.Log( "LoadFromJson type " + GetType() + " got invalid typeName " + typeName );
			return;
		}

		OnBeforeLoadFromJson( h );

		foreach ( string key in h.Keys ) {
			object value = h[ key ];
			LoadKeyValue( key, value );
		}

		OnAfterLoadFromJson( h );
	}
	
	public virtual void OnBeforeLoadFromJson( Hashtable hashtable ) {
	}

	public virtual void OnAfterLoadFromJson( Hashtable hashtable ) {
	}
	
	public virtual void LoadKeyValue( string key, object value ) {
	}
	
	/// <summary>
	/// OnBeforeSaveToJson adds the keys to save. Each key, "type" included, is then replaced by
	/// SaveKeyValue's result, so with the base SaveKeyValue every value, even "type", ends up null.
	/// </summary>
	public virtual Hashtable SaveToJson( string typeName ) {
		Hashtable h = new Hashtable();
		h[ "type" ] = typeName;
		
		OnBeforeSaveToJson( h );
		
		// A Hashtable's enumerator throws once the table is written to, so the keys are copied
		// into an ArrayList before values are replaced.
		foreach ( string key in new ArrayList( h.Keys ) ) {
			object value = SaveKeyValue( key );
			h[ key ] = value;
		}
		
		OnAfterSaveToJson( h );
		
		return h;
	}

	public virtual void OnBeforeSaveToJson( Hashtable hashtable ) {
	}

	public virtual void OnAfterSaveToJson( Hashtable hashtable ) {
	}

	public virtual object SaveKeyValue( string key ) {
		return null;
	}
}
