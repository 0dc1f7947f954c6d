/*
 * Swaps the main texture of this renderer's shared material to match the language that
 * PRIDALINLocalizationController reports. change runs once in Start and again on every
 * languageChanged event while the component is enabled. OnEnable subscribes to that event and
 * OnDisable unsubscribes, so a disabled object stops reacting. Because sharedMaterial is edited,
 * every renderer using that material shows the new texture.
 */
using UnityEngine;
using PRIDALIN;
//It handle the texture change according to Language
public class MyLanguage : MonoBehaviour
{

    public Texture2D tEnglish, tArabic, tRusian, tJapanise, tSpanish, tChinise, tFranch, tKorean, tDutch, tHindi, tGerman;


    public string CurrentLaun;

    public static MyLanguage Instance;
    /// <summary>
    /// Each constructed MyLanguage overwrites Instance, so with several in a scene it refers to the
    /// last one built.
    /// </summary>
    MyLanguage()
    {
        Instance = this;
    }

    void Start()
    {
        change();
    }
    void OnEnable()
    {
        // OnEnable runs before Start, so the handler is attached before the first change call.
        PRIDALINLocalizationController.Instance.languageChanged += change;
    }
    void OnDisable()
    {
        PRIDALINLocalizationController.Instance.languageChanged -= change;
    }





    // Update is called once per frame
    void Update()
    {

    }

    public void change()
    {
		print ("Language change");
        // The selected language is compared by its string name, and the branch order does not
        // matter because the names are distinct. Any name not matched below, English included,
        // falls through to tEnglish.
        CurrentLaun = PRIDALINLocalizationController.GetSelectedLanguage.ToString();
        
        if (CurrentLaun == "Arabic")
        {
            transform.GetComponent<Renderer>().sharedMaterial.mainTexture = tArabic;
        }
        else if (CurrentLaun == "Spanish")
        {
            transform.GetComponent<Renderer>().sharedMaterial.mainTexture = tSpanish;
        }
        else if (CurrentLaun == "French")
        {
            transform.GetComponent<Renderer>().sharedMaterial.mainTexture = tFranch;
        }
        else if (CurrentLaun == "Japanese")
        {
            transform.GetComponent<Renderer>().sharedMaterial.mainTexture = tJapanise;
        }
        else if (CurrentLaun == "Russian")
        {
            transform.GetComponent<Renderer>().sharedMaterial.mainTexture = tRusian;
        }
        else if (CurrentLaun == "Chinese")
        {
            transform.GetComponent<Renderer>().sharedMaterial.mainTexture = tChinise;
        }
        else if(CurrentLaun == "Korean")
        {
            transform.GetComponent<Renderer>().sharedMaterial.mainTexture = tKorean;
        }
        else if (CurrentLaun == "Dutch")
        { 
            transform.GetComponent<Renderer>().sharedMaterial.mainTexture = tDutch;
        }
        else if (CurrentLaun == "German")
        {
            transform.GetComponent<Renderer>().sharedMaterial.mainTexture = tGerman;
        }
        else if (CurrentLaun == "Hindi")
        {
            transform.GetComponent<Renderer>().sharedMaterial.mainTexture = tHindi;
        }
        else
        {
            transform.GetComponent<Renderer>().sharedMaterial.mainTexture = tEnglish;
        }
    }
}
