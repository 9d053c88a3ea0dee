/*
 * On start, fills the attached Text with the string stored under key.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLangue : MonoBehaviour
{

    [SerializeField]
    private string key;
    void Start()
    {
        GetComponent<Text>().text = PlayerPrefs.GetString(key);
    }
}
