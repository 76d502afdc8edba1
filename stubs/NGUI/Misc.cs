// Stand-in for the remaining NGUI components that the Inspector++ inspectors are made for
// (localization, level loading, texture download, debug and quality helpers): fields only, as NGUI
// serializes them; no behaviour. Those whose inspector shows nothing are empty.
using UnityEngine;

public class Localization : MonoBehaviour
{
    public string startingLanguage;
    public TextAsset[] languages;
}

public class UILocalize : MonoBehaviour
{
    public string key;
}

public class LanguageSelection : MonoBehaviour
{
}

public class LoadLevelOnClick : MonoBehaviour
{
    public string levelName;
}

public class DownloadTexture : MonoBehaviour
{
    public string url;
}

public class NGUIDebug : MonoBehaviour
{
}

public class PlayIdleAnimations : MonoBehaviour
{
}

public class SetColorOnSelection : MonoBehaviour
{
}

public class ShaderQuality : MonoBehaviour
{
}

public class UpdateManager : MonoBehaviour
{
}
