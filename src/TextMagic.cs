/*
 * Logs each character of a TextMesh together with its integer character code, every time the
 * editor draws gizmos.
 */
using UnityEngine;

public class TextMagic : MonoBehaviour {

    public TextMesh m_Text;
    public int length;
    // Use this for initialization
    void Start () {
	
        
	}

    void OnDrawGizmos()
    {
        length = m_Text.text.Length;
        string Data = string.Empty;
        for (int i = 0; i < length; i++)
        {
            // Each character is written with its code in brackets. For example, the text "Hi" is
            // logged as "H(72) i(105) ".
            Data += m_Text.text[i] + "("+(int)m_Text.text[i]+") ";
        }
        Debug.Log(Data );

    }
}
