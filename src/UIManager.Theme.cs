/*
 * Switches the interface to one of forty colour themes, chosen by a level pack number, and
 * crossfades the background to the image for one pack inside it. SetTheme first fills the shared
 * theme fields from a fixed table: DarkMode, NavBarIsDark, HighlightColor, TertiaryColor and five
 * 1-based background indices. It then pushes those values into the UIManager's UI references and
 * into scene objects found by name or tag. Most colours are assigned at once, while objects tagged
 * for level select and the background panel are animated with DOTween over tweenDuration.
 * StyleLevelPacks runs either when the background fade completes or straight away when the theme
 * is unchanged, and the chosen indices are written to PlayerPrefs last.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class UIManager : MonoBehaviour
{
    /// <summary>
    /// LevelPackIndex picks the palette (cases 1 to 40) and PackIndex picks which of that palette's
    /// five backgrounds (1 to 5) to show. tweenDuration is the DOTween duration in seconds for the
    /// background fade and the level select colour tweens; the plain colour assignments ignore it.
    /// The method reads and writes class fields, including which background panel is showing, so
    /// each call works from the state the previous one left behind.
    /// </summary>
    public void SetTheme(int LevelPackIndex, int PackIndex, float tweenDuration = 0.9f)
    {
        // Every case sets all ten theme fields, so a matched case does not depend on the previous
        // theme. A value outside 1 to 40 matches no case: the fields keep whatever they held
        // before, the code after the switch reapplies that old theme, and the new index is still
        // saved to PlayerPrefs at the end.
        switch (LevelPackIndex)
        {
            // The mSet indices are 1-based positions in UIBackgroundImages, and the code below
            // subtracts one before indexing. Across all cases the values run from 1 to 50, so that
            // array needs at least 50 sprites. Each set's index is listed by hand rather than
            // computed, so the order can be ascending, descending or shuffled, as in case 4, where
            // set 3 gets 49 and set 4 gets 48.
            case 1:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 40;
                mSet2BackgroundIndex = 39;
                mSet3BackgroundIndex = 38;
                mSet4BackgroundIndex = 37;
                mSet5BackgroundIndex = 36;
                // HighlightColor later fills the progress meter, text preview and sub-level
                // panels. TertiaryColor fills the superlative ribbon and, darkened, its border.
                HighlightColor = new Color32(117, 66, 236, 255); //7542EC
                TertiaryColor = new Color32(236, 91, 66, 255); //EC5B42
                break;
            case 2:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 31;
                mSet2BackgroundIndex = 32;
                mSet3BackgroundIndex = 33;
                mSet4BackgroundIndex = 34;
                mSet5BackgroundIndex = 35;
                HighlightColor = new Color32(224, 25, 124, 255); //E0197C
                TertiaryColor = new Color32(124, 25, 224, 255); //7C19E0
                break;
            case 3:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 1;
                mSet2BackgroundIndex = 2;
                mSet3BackgroundIndex = 3;
                mSet4BackgroundIndex = 4;
                mSet5BackgroundIndex = 5;
                HighlightColor = new Color32(60, 88, 244, 255); //3C58F4
                TertiaryColor = new Color32(244, 60, 76, 255); //F43C4C
                break;
            case 4:
                DarkMode = false;
                TextIsDark = false;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 46;
                mSet2BackgroundIndex = 47;
                mSet3BackgroundIndex = 49;
                mSet4BackgroundIndex = 48;
                mSet5BackgroundIndex = 50;
                HighlightColor = new Color32(108, 183, 1, 255); //6CB701
                TertiaryColor = new Color32(183, 37, 01, 255); //B72501
                break;
            case 5:
                DarkMode = true;
                TextIsDark = true;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 26;
                mSet2BackgroundIndex = 27;
                mSet3BackgroundIndex = 28;
                mSet4BackgroundIndex = 29;
                mSet5BackgroundIndex = 30;
                HighlightColor = new Color32(108, 183, 1, 255); //6CB701
                TertiaryColor = new Color32(4, 147, 226, 255); //0493E2
                break;
            case 6:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 36;
                mSet2BackgroundIndex = 37;
                mSet3BackgroundIndex = 38;
                mSet4BackgroundIndex = 39;
                mSet5BackgroundIndex = 40;
                HighlightColor = new Color32(80, 38, 0, 255); //502600
                TertiaryColor = new Color32(0, 8, 80, 255); //000850
                break;
            case 7:
                DarkMode = false;
                TextIsDark = false;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 41;
                mSet2BackgroundIndex = 42;
                mSet3BackgroundIndex = 43;
                mSet4BackgroundIndex = 44;
                mSet5BackgroundIndex = 45;
                HighlightColor = new Color32(255, 120, 09, 255); //ff7809
                TertiaryColor = new Color32(230, 09, 255, 255); //e609ff
                break;
            case 8:
                DarkMode = false;
                TextIsDark = false;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 21;
                mSet2BackgroundIndex = 22;
                mSet3BackgroundIndex = 23;
                mSet4BackgroundIndex = 24;
                mSet5BackgroundIndex = 25;
                HighlightColor = new Color32(253, 05, 135, 255); //fd0587
                TertiaryColor = new Color32(249, 209, 05, 255); //f9d105
                break;
            case 9:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 19;
                mSet2BackgroundIndex = 20;
                mSet3BackgroundIndex = 18;
                mSet4BackgroundIndex = 16;
                mSet5BackgroundIndex = 17;
                HighlightColor = new Color32(248, 65, 224, 255); //f841e0
                TertiaryColor = new Color32(90, 65, 248, 255); //5a41f8
                break;
            case 10:
                DarkMode = false;
                TextIsDark = false;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 6;
                mSet2BackgroundIndex = 7;
                mSet3BackgroundIndex = 8;
                mSet4BackgroundIndex = 9;
                mSet5BackgroundIndex = 10;
                HighlightColor = new Color32(255, 0, 00, 255); //ff0000
                TertiaryColor = new Color32(00, 216, 255, 255); //00d8ff
                break;
            case 11:
                DarkMode = true;
                TextIsDark = true;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 11;
                mSet2BackgroundIndex = 12;
                mSet3BackgroundIndex = 13;
                mSet4BackgroundIndex = 14;
                mSet5BackgroundIndex = 15;
                HighlightColor = new Color32(255, 164, 37, 255); //FFA425
                TertiaryColor = new Color32(255, 55, 37, 255); //FF3725
                break;
          
            
            case 12:
                DarkMode = false;
                TextIsDark = false;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 50;
                mSet2BackgroundIndex = 48;
                mSet3BackgroundIndex = 49;
                mSet4BackgroundIndex = 47;
                mSet5BackgroundIndex = 46;
                HighlightColor = new Color32(67, 196, 8, 255); //43c408
                TertiaryColor = new Color32(196, 08, 67, 255); //c40843
                break;
            case 13:
                DarkMode = true;
                TextIsDark = true;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 30;
                mSet2BackgroundIndex = 29;
                mSet3BackgroundIndex = 28;
                mSet4BackgroundIndex = 27;
                mSet5BackgroundIndex = 26;
                HighlightColor = new Color32(78, 231, 255, 255); //4ee7ff
                TertiaryColor = new Color32(113, 29, 146, 255); //711d92
                break;
            case 14:
                DarkMode = false;
                TextIsDark = true;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 45;
                mSet2BackgroundIndex = 44;
                mSet3BackgroundIndex = 43;
                mSet4BackgroundIndex = 42;
                mSet5BackgroundIndex = 41;
                HighlightColor = new Color32(160, 220, 47, 255); //a0dc2f
                TertiaryColor = new Color32(194, 47, 220, 255); //c22fdc
                break;
            case 15:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 5;
                mSet2BackgroundIndex = 4;
                mSet3BackgroundIndex = 3;
                mSet4BackgroundIndex = 2;
                mSet5BackgroundIndex = 1;
                HighlightColor = new Color32(251, 12, 183, 255); //fb0cb7
                TertiaryColor = new Color32(80, 12, 251, 255); //500cfb
                break;
            case 16:
                DarkMode = false;
                TextIsDark = true;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 10;
                mSet2BackgroundIndex = 9;
                mSet3BackgroundIndex = 8;
                mSet4BackgroundIndex = 7;
                mSet5BackgroundIndex = 6;
                HighlightColor = new Color32(0, 200, 130, 255); //00c882
                TertiaryColor = new Color32(167, 0, 200, 255); //a700c8
                break;
            // Here DarkMode is true but NavBarIsDark is false. The two flags are tested separately
            // below, so the menu chrome takes the dark styling while the nav bar and hint button
            // take the light one.
            case 17:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 25;
                mSet2BackgroundIndex = 24;
                mSet3BackgroundIndex = 23;
                mSet4BackgroundIndex = 22;
                mSet5BackgroundIndex = 21;
                HighlightColor = new Color32(3, 1, 0, 255); //030100
                TertiaryColor = new Color32(255, 136, 24, 255); //ff8818
                break;
            case 18:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 15;
                mSet2BackgroundIndex = 14;
                mSet3BackgroundIndex = 13;
                mSet4BackgroundIndex = 12;
                mSet5BackgroundIndex = 11;
                HighlightColor = new Color32(92, 55, 255, 255); //5C37FF
                TertiaryColor = new Color32(12, 176, 00, 255); //0CB000
                break;
            // Same backgrounds and colours as case 1, but DarkMode is false, so only the
            // DarkMode-dependent styling below differs and the nav bar stays dark.
            case 19:
                DarkMode = false;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 40;
                mSet2BackgroundIndex = 39;
                mSet3BackgroundIndex = 38;
                mSet4BackgroundIndex = 37;
                mSet5BackgroundIndex = 36;
                HighlightColor = new Color32(117, 66, 236, 255); //7542EC
                TertiaryColor = new Color32(236, 91, 66, 255); //EC5B42
                break;
            case 20:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 17;
                mSet2BackgroundIndex = 16;
                mSet3BackgroundIndex = 18;
                mSet4BackgroundIndex = 20;
                mSet5BackgroundIndex = 19;
                HighlightColor = new Color32(227, 37, 116, 255); //E32574
                TertiaryColor = new Color32(37, 199, 227, 255); //25C7E3
                break;
                case 21:
                DarkMode = true;
                TextIsDark = true;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 26;
                mSet2BackgroundIndex = 27;
                mSet3BackgroundIndex = 28;
                mSet4BackgroundIndex = 29;
                mSet5BackgroundIndex = 30;
                HighlightColor = new Color32(254, 219, 43, 255); //FEDB2B
                TertiaryColor = new Color32(43, 184, 254, 255); //2BB8FE
                break;
            case 22:
                DarkMode = false;
                TextIsDark = true;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 41;
                mSet2BackgroundIndex = 42;
                mSet3BackgroundIndex = 43;
                mSet4BackgroundIndex = 44;
                mSet5BackgroundIndex = 45;
                HighlightColor = new Color32(221, 184, 43, 255); //DDB82B
                TertiaryColor = new Color32(221, 43, 206, 255); //DD2BCE
                break;
            case 23:
                DarkMode = false;
                TextIsDark = true;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 46;
                mSet2BackgroundIndex = 47;
                mSet3BackgroundIndex = 49;
                mSet4BackgroundIndex = 48;
                mSet5BackgroundIndex = 50;
                HighlightColor = new Color32(255, 153, 0, 255); //FF9900
                TertiaryColor = new Color32(195, 239, 0, 255); //C3EF00
                break;
            case 24:
                DarkMode = false;
                TextIsDark = false;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 21;
                mSet2BackgroundIndex = 22;
                mSet3BackgroundIndex = 23;
                mSet4BackgroundIndex = 24;
                mSet5BackgroundIndex = 25;
                HighlightColor = new Color32(29, 31, 74, 255); //1D1F4A
                TertiaryColor = new Color32(255, 162,0, 255); //FFA200
                break;
            case 25:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 35;
                mSet2BackgroundIndex = 34;
                mSet3BackgroundIndex = 33;
                mSet4BackgroundIndex = 32;
                mSet5BackgroundIndex = 31;
                HighlightColor = new Color32(61, 61, 61, 255); //3D3D3D
                TertiaryColor = new Color32(227, 171,0, 255); //E3AB00
                break;
            case 26:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 36;
                mSet2BackgroundIndex = 37;
                mSet3BackgroundIndex = 38;
                mSet4BackgroundIndex = 39;
                mSet5BackgroundIndex = 40;
                HighlightColor = new Color32(215, 99, 86, 255); //D76356
                TertiaryColor = new Color32(114, 86, 215, 255); //7256D7
                break;
            case 27:
                DarkMode = false;
                TextIsDark = false;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 6;
                mSet2BackgroundIndex = 7;
                mSet3BackgroundIndex = 8;
                mSet4BackgroundIndex = 9;
                mSet5BackgroundIndex = 10;
                HighlightColor = new Color32(231, 183, 25, 255); //E7B719
                TertiaryColor = new Color32(185, 42, 214, 255); //B92AD6
                break;
            case 28:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 11;
                mSet2BackgroundIndex = 12;
                mSet3BackgroundIndex = 13;
                mSet4BackgroundIndex = 14;
                mSet5BackgroundIndex = 15;
                HighlightColor = new Color32(0, 86, 182, 255); //0056B6
                TertiaryColor = new Color32(140, 0, 182, 255); //8C00B6
                break;
            case 29:
                DarkMode = false;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 19;
                mSet2BackgroundIndex = 20;
                mSet3BackgroundIndex = 18;
                mSet4BackgroundIndex = 16;
                mSet5BackgroundIndex = 17;
                HighlightColor = new Color32(222, 11, 117, 255); //DE0B75
                TertiaryColor = new Color32(117, 11, 222, 255); //750BDE
                break;
            case 30:
                DarkMode = false;
                TextIsDark = false;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 45;
                mSet2BackgroundIndex = 44;
                mSet3BackgroundIndex = 43;
                mSet4BackgroundIndex = 42;
                mSet5BackgroundIndex = 41;
                HighlightColor = new Color32(114, 184, 23, 255); //72b817
                TertiaryColor = new Color32(93, 23, 184, 255); //5d17b8
                break;
            case 31:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 1;
                mSet2BackgroundIndex = 2;
                mSet3BackgroundIndex = 3;
                mSet4BackgroundIndex = 4;
                mSet5BackgroundIndex = 5;
                HighlightColor = new Color32(25, 64, 155, 255); //19409B
                TertiaryColor = new Color32(102, 53, 11, 255); //66350B
                break;
                
            case 32:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 31;
                mSet2BackgroundIndex = 32;
                mSet3BackgroundIndex = 33;
                mSet4BackgroundIndex = 34;
                mSet5BackgroundIndex = 35;
                HighlightColor = new Color32(250, 125, 167, 255); //fa7da7
                TertiaryColor = new Color32(224, 67, 119, 255); //e04377
                break;
            case 33:
                DarkMode = false;
                TextIsDark = true;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 10;
                mSet2BackgroundIndex = 9;
                mSet3BackgroundIndex = 8;
                mSet4BackgroundIndex = 7;
                mSet5BackgroundIndex = 6;
                HighlightColor = new Color32(218, 218, 218, 255); //dadada
                TertiaryColor = new Color32(237, 194, 38, 255); //edc226
                break;
            case 34:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 40;
                mSet2BackgroundIndex = 39;
                mSet3BackgroundIndex = 38;
                mSet4BackgroundIndex = 37;
                mSet5BackgroundIndex = 36;
                HighlightColor = new Color32(108, 36, 203, 255); //6c24cb
                TertiaryColor = new Color32(203, 36, 131, 255); //cb2483
                break;
            case 35:
                DarkMode = false;
                TextIsDark = true;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 25;
                mSet2BackgroundIndex = 24;
                mSet3BackgroundIndex = 23;
                mSet4BackgroundIndex = 22;
                mSet5BackgroundIndex = 21;
                HighlightColor = new Color32(218, 218, 218, 255); //dadada
                TertiaryColor = new Color32(1, 190, 237, 255); //01BEED
                break;
            case 36:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 11;
                mSet2BackgroundIndex = 12;
                mSet3BackgroundIndex = 13;
                mSet4BackgroundIndex = 14;
                mSet5BackgroundIndex = 15;
                HighlightColor = new Color32(255, 140, 00, 255); //ff8c00
                TertiaryColor = new Color32(255, 13, 00, 255); //ff0d00
                break;
            case 37:
                DarkMode = true;
                TextIsDark = true;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 30;
                mSet2BackgroundIndex = 29;
                mSet3BackgroundIndex = 28;
                mSet4BackgroundIndex = 27;
                mSet5BackgroundIndex = 26;
                HighlightColor = new Color32(253, 241, 03, 255); //fdf103
                TertiaryColor = new Color32(00, 119, 253, 255); //0077fd
                break;
            case 38:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 5;
                mSet2BackgroundIndex = 4;
                mSet3BackgroundIndex = 3;
                mSet4BackgroundIndex = 2;
                mSet5BackgroundIndex = 1;
                HighlightColor = new Color32(252, 9, 191, 255); //fc09bf
                TertiaryColor = new Color32(70, 9, 252, 255); //4609fc
                break;
            case 39:
                DarkMode = false;
                TextIsDark = false;
                NavBarIsDark = false;
                mSet1BackgroundIndex = 50;
                mSet2BackgroundIndex = 48;
                mSet3BackgroundIndex = 49;
                mSet4BackgroundIndex = 47;
                mSet5BackgroundIndex = 46;
                HighlightColor = new Color32(252, 95, 4, 255); //fc5f04
                TertiaryColor = new Color32(69, 221, 0, 255); //45dd00
                break;
            case 40:
                DarkMode = true;
                TextIsDark = false;
                NavBarIsDark = true;
                mSet1BackgroundIndex = 35;
                mSet2BackgroundIndex = 34;
                mSet3BackgroundIndex = 33;
                mSet4BackgroundIndex = 32;
                mSet5BackgroundIndex = 31;
                HighlightColor = new Color32(119, 02, 158, 255); //77029e
                TertiaryColor = new Color32(246, 191, 01, 255); //f6bf01
                break;
        }

        // These palette colours are applied before the DarkMode branch and are not touched by it.
        // The accents therefore follow the palette alone, whatever the brightness flags say.
        ProgressMeter.gameObject.GetComponent<Image>().color = HighlightColor;
        SuperlativeRibbon.color = TertiaryColor;
        // The ribbon border is the tertiary colour scaled to three quarters per channel, with
        // alpha kept. For case 1, (236, 91, 66) becomes (177, 68, 50). 91 × 0.75 = 68.25 rounds to
        // 68, and 66 × 0.75 = 49.5 rounds to its even neighbour 50 under Math.Round's default. The
        // largest product is 255 × 0.75 = 191.25, so the byte casts cannot overflow.
        Color32 SuperlativeRibbonBorderColor = new Color32((byte)Math.Round(TertiaryColor.r * 0.75F), (byte)Math.Round(TertiaryColor.g * 0.75F), (byte)Math.Round(TertiaryColor.b * 0.75F), TertiaryColor.a);
        SuperlativeTextBorder.color = SuperlativeRibbonBorderColor;
        TextPreviewBG.color = HighlightColor;
        SubLevelPanel.color = HighlightColor;
        SubLevelAnimationPanel.color = HighlightColor;

        // DarkMode chooses between two full sets of chrome colours. This branch uses dark
        // translucent containers with white button and coin text. The else branch uses light
        // translucent containers with (27, 27, 27) or black text. Both branches assign the same
        // elements, so switching themes in either direction overwrites every value.
        if (DarkMode == true)
        {
            // The nav label is the one text colour that goes the other way: black when DarkMode is
            // on and white when it is off.
            NavLabel.color = new Color32(0, 0, 0, 255);
            // Element 0 of each of these sprite arrays is the DarkMode artwork and element 1 is
            // used otherwise, so each array needs at least two entries.
            BackButtonImage.sprite = UIBackButtonImages[0];
            MenuButtonImage.sprite = UIMenuButtonImages[0];
            CoinBalanceImage.sprite = UICoinBalanceImages[0];
            CoinTextLabel.color = new Color32(255, 255, 255, 255);
            LogoContainerImage.color = new Color32(66, 66, 66, 155);
            LogoContainerProgressImage.color = LogoContainerImage.color;
            // GameObject.Find matches by name among active objects only and returns null
            // otherwise. These chained calls therefore throw if any named object is inactive or
            // missing when the theme is applied.
            GameObject.Find("PlayButtonImage").GetComponent<Image>().color = LogoContainerImage.color;
            GameObject.Find("PlayButtonText").GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 255);
            GameObject.Find("CopyrightCC").GetComponent<TextMeshProUGUI>().color = LogoContainerImage.color;
            GameObject.Find("CollectButtonImage").GetComponent<Image>().color = LogoContainerImage.color;
            GameObject.Find("CollectButtonText").GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 255);
            // The Color here is float-based, so the 20 is on the 0-255 scale of the Color32 above:
            // in dark mode the double-collect button is a little less translucent.
            GameObject.Find("CollectDoubleButtonImage").GetComponent<Image>().color = new Color(LogoContainerImage.color.r, LogoContainerImage.color.g, LogoContainerImage.color.b, LogoContainerImage.color.a + 20 / 255f);
            GameObject.Find("CollectDoubleButtonText").GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 255);
            GameObject.Find("CollectDoubleButtonSmallText").GetComponent<TextMeshProUGUI>().color = new Color32(255, 255, 255, 255);
            ProgressMeterOutlineShadow.color = new Color32(0, 00, 0, 255);
            ProgressLabel.color = new Color32(255, 255, 255, 255);

            // Tagged objects are looked up again on every call, so only those active in the scene
            // now are recoloured, and each needs an Image component. Unlike the assignments above,
            // they fade to the new colour over tweenDuration through DOTween's DOColor instead of
            // changing at once.
            GameObject[] RadialCompletionBarIndicatorList = GameObject.FindGameObjectsWithTag("LevelSelectBackColor");
            foreach (GameObject obj in RadialCompletionBarIndicatorList)
            {
               obj.GetComponent<Image>().DOColor(new Color32(0, 0, 0, 130), tweenDuration);
            }

            // Text tagged LevelSelectForeColor tweens to opaque white here, over the
            // semi-transparent black backing tweened just above. Each tagged object must carry a
            // TextMeshProUGUI.
            GameObject[] TextColorList = GameObject.FindGameObjectsWithTag("LevelSelectForeColor");
            foreach (GameObject obj in TextColorList)
            {
               obj.GetComponent<TextMeshProUGUI>().DOColor(new Color32(255, 255, 255, 255), tweenDuration);
            }
        }
        else
        {
            NavLabel.color = new Color32(255, 255, 255, 255);
            BackButtonImage.sprite = UIBackButtonImages[1];
            MenuButtonImage.sprite = UIMenuButtonImages[1];
            CoinBalanceImage.sprite = UICoinBalanceImages[1];
            CoinTextLabel.color = new Color32(00, 0, 0, 255);
            // This plays the same source role as in the dark branch: a light grey with the same
            // 155 alpha.
            LogoContainerImage.color = new Color32(199, 199, 199, 155);
            LogoContainerProgressImage.color = LogoContainerImage.color;
            GameObject.Find("PlayButtonImage").GetComponent<Image>().color = LogoContainerImage.color;
            GameObject.Find("PlayButtonText").GetComponent<TextMeshProUGUI>().color = new Color32(27, 27, 27, 255);
            GameObject.Find("CopyrightCC").GetComponent<TextMeshProUGUI>().color = LogoContainerImage.color;
            GameObject.Find("CollectButtonImage").GetComponent<Image>().color = LogoContainerImage.color;
            GameObject.Find("CollectButtonText").GetComponent<TextMeshProUGUI>().color = new Color32(27, 27, 27, 255);
            GameObject.Find("CollectDoubleButtonImage").GetComponent<Image>().color = LogoContainerImage.color;
            GameObject.Find("CollectDoubleButtonText").GetComponent<TextMeshProUGUI>().color = new Color32(27, 27, 27, 255);
            GameObject.Find("CollectDoubleButtonSmallText").GetComponent<TextMeshProUGUI>().color = new Color32(27, 27, 27, 255);
            ProgressMeterOutlineShadow.color = new Color32(255, 255, 255, 255);
            ProgressLabel.color = new Color32(27, 27, 27, 255);

            // The light variant tweens the backings to white at the same alpha of 130, and below
            // it tweens the tagged text to black.
            GameObject[] RadialCompletionBarIndicatorList = GameObject.FindGameObjectsWithTag("LevelSelectBackColor");
            foreach (GameObject obj in RadialCompletionBarIndicatorList)
            {
                obj.GetComponent<Image>().DOColor(new Color32(255, 255, 255, 130), tweenDuration);
            }

            GameObject[] TextColorList = GameObject.FindGameObjectsWithTag("LevelSelectForeColor");
            foreach (GameObject obj in TextColorList)
            {
                obj.GetComponent<TextMeshProUGUI>().DOColor(new Color32(00, 0, 0, 255), tweenDuration);
            }
        }

        // These two panels take the container colour from whichever branch ran, which is why they
        // come after the if/else.
        ProgressBG.color = LogoContainerImage.color;
        ProgressLabelPanel.color = LogoContainerImage.color;

        // The quote colour is read back from PlayButtonText after the branch has set it, so the
        // quote image and text match the play button: white in DarkMode, (27, 27, 27) otherwise.
        // Reading it before the branch would pick up the previous theme's colour.
        Color32 QuoteColor = GameObject.Find("PlayButtonText").GetComponent<TextMeshProUGUI>().color;

        GameObject.Find("QuotePanel").GetComponent<Image>().color = LogoContainerImage.color;
        BuddhaImage.color = QuoteColor;
        QuoteContent.color = QuoteColor;


        // NavBarIsDark is tested on its own, apart from DarkMode, and styles the nav bar strip and
        // hint button. This branch gives a dark translucent fill with a white label and bulb; the
        // else branch gives a light translucent fill with a black label and bulb.
        if (NavBarIsDark == true)
        {
            NavBarImage.color = new Color32(0, 0, 0, 39);
            HintButtonImage.color = new Color32(00, 0, 0, 143);
            HintButtonText.color = new Color32(255, 255, 255, 255);
            BulbImageTwo.color = new Color32(255, 255, 255, 255);
        }
        else
        {
            NavBarImage.color = new Color32(255, 255, 255, 47);
            HintButtonImage.color = new Color32(255, 255, 255, 143);
            HintButtonText.color = new Color32(00, 0, 0, 255);
            BulbImageTwo.color = new Color32(00, 0, 0, 255);
        }

        // The hint button fill is kept in the GameControlsColor field, and the valid-word star
        // background and count reuse the hint button's fill and text colours. These lines must
        // therefore follow the NavBarIsDark branch.
        GameControlsColor = HintButtonImage.color;
        ValidWordStarBackground.color = GameControlsColor;
        ValidWordCount.color = HintButtonText.color;

        // HideValidWordStar is called with 0f once the star has been recoloured for the new theme.
        HideValidWordStar(0f);
        
        // GetPlayerSetting is queried with the same two key names this method writes to
        // PlayerPrefs at its end. When it returns what was last saved there, the test below tells
        // whether the requested theme differs from the one last applied.
        int themeLevelPackIndex = GetPlayerSetting("ThemeLevelPackIndex");
        int themePackIndex = GetPlayerSetting("ThemePackIndex");

        // Only a change of palette or pack starts a background crossfade. Reapplying the current
        // theme goes straight to StyleLevelPacks, so the colours above are refreshed without
        // swapping the image. For example, if 3/2 was saved, a call with 3/2 takes the else
        // branch, while 3/4 or 5/2 enters the switch.
        if (LevelPackIndex != themeLevelPackIndex || PackIndex != themePackIndex)
        {
            // The cases differ only in which mSet index they read. A PackIndex outside 1 to 5
            // matches none, so on a theme change no background swaps, IsBackGroundOneVisible keeps
            // its value, and this method never calls StyleLevelPacks; the indices are still saved
            // below.
            switch (PackIndex)
            {
                case 1:
                    // Two stacked panels crossfade, and only BackgroundPanelOne's alpha is ever
                    // animated. When panel one is showing, the new sprite goes into panel two and
                    // panel one fades to 0 to reveal it. Otherwise the new sprite goes into panel
                    // one, which fades up to 1 over panel two. This relies on panel one being
                    // drawn above panel two.
                    if (IsBackGroundOneVisible == true)
                    {
                        // Subtracting one turns the 1-based table value into an array position.
                        // For example, case 1 with PackIndex 1 has index 40, so element 39 is
                        // loaded.
                        BackgroundPanelTwo.sprite = UIBackgroundImages[mSet1BackgroundIndex - 1];
                        // StyleLevelPacks runs from the tween's OnComplete callback, so it happens
                        // after the fade finishes rather than during this call.
                        BackgroundPanelOne.DOFade(00, tweenDuration).OnComplete(StyleLevelPacks);
                        // The flag flips when the tween starts, not when it completes. A call made
                        // mid-fade therefore picks its panel from the new state.
                        IsBackGroundOneVisible = false;
                    }
                    else
                    {
                        // Panel one was last faded toward 0 when the flag was cleared, so its
                        // sprite is replaced while it is hidden or fading out, and it then fades
                        // back in to 1.
                        BackgroundPanelOne.sprite = UIBackgroundImages[mSet1BackgroundIndex - 1];
                        BackgroundPanelOne.DOFade(01, tweenDuration).OnComplete(StyleLevelPacks);
                        IsBackGroundOneVisible = true;
                    }

                    break;
                // Cases 2 to 5 repeat the same crossfade, each reading its own set's background
                // index.
                case 2:
                    if (IsBackGroundOneVisible == true)
                    {
                        BackgroundPanelTwo.sprite = UIBackgroundImages[mSet2BackgroundIndex - 1];
                        BackgroundPanelOne.DOFade(00, tweenDuration).OnComplete(StyleLevelPacks);
                        IsBackGroundOneVisible = false;
                    }
                    else
                    {
                        BackgroundPanelOne.sprite = UIBackgroundImages[mSet2BackgroundIndex - 1];
                        BackgroundPanelOne.DOFade(01, tweenDuration).OnComplete(StyleLevelPacks);
                        IsBackGroundOneVisible = true;
                    }

                    break;
                case 3:
                    if (IsBackGroundOneVisible == true)
                    {
                        BackgroundPanelTwo.sprite = UIBackgroundImages[mSet3BackgroundIndex - 1];
                        BackgroundPanelOne.DOFade(00, tweenDuration).OnComplete(StyleLevelPacks);
                        IsBackGroundOneVisible = false;
                    }
                    else
                    {
                        BackgroundPanelOne.sprite = UIBackgroundImages[mSet3BackgroundIndex - 1];
                        BackgroundPanelOne.DOFade(01, tweenDuration).OnComplete(StyleLevelPacks);
                        IsBackGroundOneVisible = true;
                    }

                    break;
                case 4:
                    if (IsBackGroundOneVisible == true)
                    {
                        BackgroundPanelTwo.sprite = UIBackgroundImages[mSet4BackgroundIndex - 1];
                        BackgroundPanelOne.DOFade(00, tweenDuration).OnComplete(StyleLevelPacks);
                        IsBackGroundOneVisible = false;
                    }
                    else
                    {
                        BackgroundPanelOne.sprite = UIBackgroundImages[mSet4BackgroundIndex - 1];
                        BackgroundPanelOne.DOFade(01, tweenDuration).OnComplete(StyleLevelPacks);
                        IsBackGroundOneVisible = true;
                    }

                    break;
                case 5:
                    if (IsBackGroundOneVisible == true)
                    {
                        BackgroundPanelTwo.sprite = UIBackgroundImages[mSet5BackgroundIndex - 1];
                        BackgroundPanelOne.DOFade(00, tweenDuration).OnComplete(StyleLevelPacks);
                        IsBackGroundOneVisible = false;
                    }
                    else
                    {
                        BackgroundPanelOne.sprite = UIBackgroundImages[mSet5BackgroundIndex - 1];
                        BackgroundPanelOne.DOFade(01, tweenDuration).OnComplete(StyleLevelPacks);
                        IsBackGroundOneVisible = true;
                    }

                    break;
            }
        }
        else
        {
            // With the theme unchanged, no fade starts, so StyleLevelPacks runs immediately inside
            // this call.
            StyleLevelPacks();
        }


        // Both indices are saved on every call, whichever branch ran, under the key names queried
        // through GetPlayerSetting above.
        PlayerPrefs.SetInt("ThemeLevelPackIndex", LevelPackIndex);
        PlayerPrefs.SetInt("ThemePackIndex", PackIndex);

        // PlayerPrefs.Save writes the preferences to storage now instead of waiting for the
        // application to quit.
        PlayerPrefs.Save();
        
    }
}
