// Stand-in for the NGUI input and saved-option components that the Inspector++ inspectors are
// made for (UIInput, UIInputSaved, UIInputValidator, ChatInput, UISavedOption): fields only, as
// NGUI serializes them; no behaviour.
using System;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum KeyboardType
    {
        Default = 0,
        ASCIICapable = 1,
        NumbersAndPunctuation = 2,
        URL = 3,
        NumberPad = 4,
        PhonePad = 5,
        NamePhonePad = 6,
        EmailAddress = 7,
    }

    public delegate char Validator(string currentText, char nextChar);

    public UILabel label;
    public int maxChars;
    public string caratChar = "|";
    // A delegate: Unity does not serialize it, so the inspector's FindProperty finds none.
    [NonSerialized] public Validator validator;
    public KeyboardType type = KeyboardType.Default;
    public bool isPassword;
    public Color activeColor = Color.white;
    public GameObject eventReceiver;
    public string functionName = "OnSubmit";
}

public class UIInputSaved : UIInput
{
    public string playerPrefsField;
}

public class UIInputValidator : MonoBehaviour
{
    public enum Validation
    {
        None,
        Integer,
        Float,
        Alphanumeric,
        Username,
        Name,
    }

    public Validation logic = Validation.Alphanumeric;
}

public class ChatInput : MonoBehaviour
{
    public UITextList textList;
    public bool fillWithDummyData;
}

public class UISavedOption : MonoBehaviour
{
    public string keyName;
}
