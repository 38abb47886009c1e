/*
 * Rotates an in-app banner every 5 seconds through parallel arrays of sprites, colors and texts.
 * On click it opens a main-game room chosen by the current index. Awake finds the named child
 * objects, and the root Image serves as layer 1. Outside MainScene the button is made
 * non-interactable. index and previousIndex are static, so all instances share them, and every
 * Start resets them.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefaultBanner : MonoBehaviour
{

    public Sprite[] leftGraphics;
    public Sprite[] rightGraphics;
    public Color[] layer1;
    public Color[] layer2;
    public Color[] layer3;
    public string[] content;
    public Color[] textColor;
    public Color[] outlineColor;
    /// <summary>
    /// The last index whose room was opened; a repeat click at the same index opens nothing.
    /// </summary>
    public static int previousIndex = -1;
    
    private Image leftGraphicsImage;
    private Image rightGraphicsImage;
    private Text textContent;
    private Image Layer1;
    private Image Layer2;
    private Image Layer3;

    public static int index;

    private string previousClick = string.Empty;

    void Awake()
    {
        leftGraphicsImage = transform.Find("LeftGraphics").GetComponent<Image>();
        rightGraphicsImage = transform.Find("RightGraphics").GetComponent<Image>();
        Layer1 = transform.GetComponent<Image>();
        Layer2 = transform.Find("Layer2").GetComponent<Image>();
        Layer3 = transform.Find("Layer3").GetComponent<Image>();
        textContent = transform.Find("Text").GetComponent<Text>();
    }

    void Start()
    {
        // The first banner is shown at once, then each next one every 5 seconds.
        InvokeRepeating("SetBanner", 0, 5.0f);
        if (!Application.loadedLevelName.Equals("MainScene"))
        {
            GetComponent<Button>().interactable = false;
        }
        index = 0;
        previousIndex = -1;
    }

    void SetBanner()
    {
        leftGraphicsImage.sprite = leftGraphics[index];
        rightGraphicsImage.sprite = rightGraphics[index];
        Layer1.color = layer1[index];
        Layer2.color = layer2[index];
        Layer3.color = layer3[index];

        textContent.text = content[index];
        textContent.color = textColor[index];
        // Applies the outline color to every Shadow-based effect on the text, which includes
        // Outline components.
        for (int i = 0; i < transform.Find("Text").GetComponents<Shadow>().Length; i++)
        {
            transform.Find("Text").GetComponents<Shadow>()[i].effectColor = outlineColor[index];
        }

        // Advanced after display, so while a banner is shown, index already points to the next
        // one. Wraparound uses leftGraphics' length, so the other arrays need at least as many
        // entries.
        index++;

        if (index >= leftGraphics.Length)
        {
            index = 0;
        }
    }

    public void BannerClicked()
    {

        // Before switching rooms, the ball is checked and disabled, and if the sibling
        // SpecialAnimationsBlocker is active, canvas buttons and gestures are unblocked.
        Gestures.Instance.CheckAndDisableBall();
        if (transform.parent.Find("SpecialAnimationsBlocker").gameObject.activeSelf)
        {
            VariablesManager.Instance.BlockOrUnblockCanvasButtons(false);
            VariablesManager.Instance.EnableDisableGestureBlocker(false);
        }

        // Because index has already moved on, clicking while banner 0 shows gives index 1, the
        // wardrobe. On the last banner, index has wrapped to 0, giving GrowFood. Index 4 or above
        // falls to the default case.
        switch (index)
        {
            case 1:
                {
                    if(previousIndex != index)
                    {
						VariablesManager.Instance.CloseLocationFromBanner();
						RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_WA();
						// Only this path turns gestures off; the default wardrobe path leaves them
						// on.
						Gestures.Instance.gesturesEnabled = false;
						VariablesManager.Instance.OpenWardrobe();
						VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.Wardrobe;
						previousIndex = index;
					}
                    break;
                }
            case 2:
                {
                    if (previousIndex != index)
                    {
						VariablesManager.Instance.CloseLocationFromBanner();
						VariablesManager.Instance.OpenRecordingRoom();
						VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.RecordingRoom;
						previousIndex = index;
					}
                    break;
                }
            case 3:
                {
                    if (previousIndex != index)
                    {
						VariablesManager.Instance.CloseLocationFromBanner();
						VariablesManager.Instance.OpenMakeYourOwnFoodInstant();
						VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.MakeYourOwnFood;
						previousIndex = index;
					}
                    break;
                }
            case 0:
                {
                    if (previousIndex != index)
                    {
						VariablesManager.Instance.CloseLocationFromBanner();
						VariablesManager.Instance.OpenGrowFoodInstant();
						VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.GrowFood;
						previousIndex = index;
					}
                    break;
                }
            default:
                {
                    if (previousIndex != index)
                    {
						VariablesManager.Instance.CloseLocationFromBanner();
						RoomsAndWardrobe.Instance.SetNumberOfUnseenItems_WA();
						VariablesManager.Instance.OpenWardrobe();
						VariablesManager.Instance.currentLocationForEscapeButton = VariablesManager.location.Wardrobe;
						previousIndex = index;
					}
                    break;
                }
        }
    }

	private void MakeYourOwnFoodDelay(){
		VariablesManager.Instance.OpenMakeYourOwnFoodInstant ();
	}

}
