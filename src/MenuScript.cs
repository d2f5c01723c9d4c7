/*
 * Menu button handlers: showing or hiding the settings and how-to panels, loading one of two game
 * scenes, quitting, and keeping a set of named toggles consistent. Start sets Time.timeScale to 1,
 * so returning from a paused game leaves time running. Toggle splits a toggle's name into a base
 * and a final character and looks up related toggles by built names with GameObject.Find, which
 * only finds active objects, so the toggles must be active and named exactly, e.g. "Gender1" to
 * "Gender3", "Reduce1", "Reduce2", "Expand1", "Expand2".
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MenuScript : MonoBehaviour
{
    public GameObject settings;
    public GameObject howTo;
    void Start()
    {
        Time.timeScale = 1f;
    }

    void Update()
    {
        
    }

    public void swapOptions()
    {
        settings.SetActive(!settings.activeSelf);
    }
    public void swapHowTo()
    {
        howTo.SetActive(!howTo.activeSelf);
    }

    public void LoadGame()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainGame");
    }
    /// <summary>
    /// Loads "MainGame 1" instead of "MainGame"; both scenes must be in the build for loading by
    /// name.
    /// </summary>
    public void LoadGameWeb()
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainGame 1");
    }
    public void QuitGame()
    {
        // Application.Quit has no effect when running in the editor.
        Application.Quit();
    }

    public void Toggle(Toggle toggle)
    {
        print("tunning");
        // The last character is the level and the rest the base, e.g. "Reduce2" gives "2" and
        // "Reduce".
        string toggleEdge = toggle.name.Substring(toggle.name.Length - 1);
        string togglePartial = toggle.name.Substring(0, toggle.name.Length - 1);
        // Level 2 rules: turning Gender2 on clears the other two Gender options; turning Reduce2
        // or Expand2 on clears both toggles of the opposite pair and turns on its own level 1; any
        // other level-2 toggle turned on turns on its level 1.
        if (toggleEdge == "2")
        {
            if (toggle.isOn == true && togglePartial == "Gender")
            {
                GameObject.Find(togglePartial + 1).GetComponent<Toggle>().isOn = false;
                GameObject.Find(togglePartial + 3).GetComponent<Toggle>().isOn = false;

                print("gander");
            }
            else if (toggle.isOn == true && togglePartial == "Reduce")
            {
                GameObject.Find("Expand2").GetComponent<Toggle>().isOn = false;
                GameObject.Find("Expand1").GetComponent<Toggle>().isOn = false;
                GameObject.Find(togglePartial + 1).GetComponent<Toggle>().isOn = true;
            }
            else if (toggle.isOn == true && togglePartial == "Expand")
            {
                GameObject.Find("Reduce2").GetComponent<Toggle>().isOn = false;
                GameObject.Find("Reduce1").GetComponent<Toggle>().isOn = false;
                GameObject.Find(togglePartial + 1).GetComponent<Toggle>().isOn = true;
            }

            else if (toggle.isOn == true)
            {
                GameObject.Find(togglePartial + 1).GetComponent<Toggle>().isOn = true;
            }
        }
        else if (toggleEdge == "1")
        {
            // Level 1 rules: turning Reduce1 or Expand1 on clears only the opposite level 2;
            // turning Gender1 on clears Gender2 and Gender3; turning any non-Gender level 1 off
            // also turns its level 2 off, so a level 2 is not left on without its level 1.
            if (toggle.isOn == true && togglePartial == "Reduce")
            {
                GameObject.Find("Expand2").GetComponent<Toggle>().isOn = false;
            }
            else if (toggle.isOn == true && togglePartial == "Expand")
            {
                GameObject.Find("Reduce2").GetComponent<Toggle>().isOn = false;
            }
            else if (toggle.isOn == true && togglePartial == "Gender")
            {
                GameObject.Find(togglePartial + 2).GetComponent<Toggle>().isOn = false;
                GameObject.Find(togglePartial + 3).GetComponent<Toggle>().isOn = false;
            }
            else if (toggle.isOn == false && togglePartial != "Gender")
            {
                GameObject.Find(togglePartial + 2).GetComponent<Toggle>().isOn = false;
            }
            print("runninghow");
        }
        else
        {
            // Any other ending acts only for Gender3 turned on, which clears Gender1 and Gender2.
            if (toggle.isOn == true && toggle.name == "Gender3")
            {
                GameObject.Find(togglePartial + 2).GetComponent<Toggle>().isOn = false;
                GameObject.Find(togglePartial + 1).GetComponent<Toggle>().isOn = false;
                print("runninghow2");
            }
        }
    }
}
