using System.Collections.Generic;
using UnityEngine;
using Leap.Unity;
using Leap.Unity.Interaction;
using TMPro;

/// <summary>
/// Builds the wrist menu from prefabs under this transform. It then shows the one sub-menu chosen
/// by the vertical slider's position.
/// </summary>
public class VRMenu : MonoBehaviour
{
    public GameObject SliderPanelUI;
    public GameObject Slider;
    public GameObject Button;
    public GameObject Main;
    public GameObject[] SubMenuUIs;


    private GameObject VRMenuUI;
    private GameObject VRSlider;
    private GameObject VRMain;
    private GameObject[] VRSubMenus;
    private float currPercent;
    private Dictionary<float, int> percent;

    // Use this for initialization
    void Start()
    {
        CreateVRMenu();
    }

    // Update is called once per frame
    void Update()
    {
        if (VRSlider != null)
        {
            // Reads the first InteractionSlider under the slider every frame.
            currPercent = VRSlider.transform.GetComponentsInChildren<InteractionSlider>()[0].VerticalSliderPercent;
            // The percent is rounded to the nearest of the six keys, 0.2 apart. Each key picks a
            // sub-menu index, so 0.4 shows sub-menu 2.
            switch (percent[Mathf.Round(currPercent * 5f) / 5f])
            {
                case (0):
                    {
                        SetSubMenuActive(0);
                        break;
                    }
                case (1):
                    {
                        SetSubMenuActive(1);
                        break;
                    }
                case (2):
                    {
                        SetSubMenuActive(2);
                        break;
                    }
                case (3):
                    {
                        SetSubMenuActive(3);
                        break;
                    }
                case (4):
                    {
                        SetSubMenuActive(4);
                        break;
                    }
                case (5):
                    {
                        SetSubMenuActive(5);
                        break;
                    }
                default:
                    {
                        Debug.Log("What number is this haha");
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Setup the VR Menu
    ///     <para> 1. Create the background UI for the main menu </para>
    ///     <para> 2. Create slider for the main menu </para>
    ///     <para> 3. Create the main menu </para>
    ///     <para> 4. Sets up all the sub menus and hide them </para>
    /// </summary>
    private void CreateVRMenu()
    {
        // Create UI background for sliders and other UIs
        VRMenuUI = Instantiate(SliderPanelUI);
        VRMenuUI.name = "VRMenu";
        VRMenuUI.transform.SetParent(transform);
        VRMenuUI.transform.localPosition = new Vector3(0.0238f, -0.0224f, 0.0105f);
        VRMenuUI.transform.localScale = new Vector3(0.4588f, 4.5223f, 1f);
        VRMenuUI.transform.localRotation = Quaternion.identity;

        // Create slider on the UI background
        VRSlider = Instantiate(Slider);
        VRSlider.name = "VRSlider";
        VRSlider.transform.SetParent(transform);
        VRSlider.transform.localPosition = new Vector3(0.0244f, -0.027f, 0.0067f);
        VRSlider.transform.localScale = new Vector3(0.89755f, 1f, 1f);
        VRSlider.transform.localRotation = Quaternion.identity;

        // Six stops in 0.2 steps map to sub-menus 0 through 5. Indices past SubMenuUIs.Length
        // leave every sub-menu hidden.
        percent = new Dictionary<float, int>
        {
            { 0f, 0 },
            { 0.2f, 1 },
            { 0.4f, 2 },
            { 0.6f, 3 },
            { 0.8f, 4 },
            { 1f, 5 },
        };

        VRMain = Instantiate(Main);
        VRMain.name = "VRMain";
        VRMain.transform.SetParent(transform);
        // Main's world position is reused as this copy's local offset under the menu.
        VRMain.transform.localPosition = Main.transform.position;
        VRMain.transform.localScale = Main.transform.localScale;
        VRMain.transform.localRotation = Quaternion.identity;

        VRSubMenus = new GameObject[SubMenuUIs.Length];
        for (int i = 0; i < VRSubMenus.Length; i++)
        {
            VRSubMenus[i] = Instantiate(SubMenuUIs[i]);
            VRSubMenus[i].name = "VRSubMenu[" + i + "]";
            VRSubMenus[i].transform.SetParent(transform);
            VRSubMenus[i].transform.localPosition = Vector3.zero;
            VRSubMenus[i].transform.localScale = new Vector3(1f, 1f, 1f);
            VRSubMenus[i].transform.localRotation = Quaternion.identity;
            // Every sub-menu starts hidden until Update picks one.
            VRSubMenus[i].SetActive(false);
        }
    }

    /// <summary>
    /// Sets the SubMenu to be active based on percentage from 0 - 5
    /// </summary>
    private void SetSubMenuActive(int percent)
    {
        // All sub-menus are hidden, then only the matching index is shown. An out-of-range index
        // shows none.
        for (int i = 0; i < VRSubMenus.Length; i++)
        {
            VRSubMenus[i].SetActive(false);
            if (i == percent)
            {
                VRSubMenus[i].SetActive(true);
            }
        }
    }
}
