/*
 * A single text mesh and close button show a first-in, first-out list of dialog texts: ShowDialog
 * appends and shows the head, and CloseDialog drops the head and shows the next, or hides both
 * objects when none is left.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The machine's texts, buttons and dialogs. Dialogs queue: the first open one shows until its
/// close button.
/// </summary>
public class SlotsUI : MonoBehaviour
{
    public tk2dTextMesh CreditsText, NotifText, DialogText;
    public tk2dUIItem SpinButton, AutoSpinButton, DoubleOrNothingButton, WatchToEarnButton, SaleHUDButton, DialogCloseButton;
    public tk2dUIToggleButton AutospinToggle;

    private readonly List<string> dialogs = new List<string>();

    public bool DialogOpen
    {
        get { return dialogs.Count > 0; }
    }

    public void UpdateCredits(double credits)
    {
        // N0 groups thousands and rounds away decimals, e.g. 1234567.8 shows as 1,234,568 in an
        // en-US culture.
        CreditsText.text = credits.ToString("N0");
    }

    public void UpdateNotif(string notif)
    {
        NotifText.text = notif;
    }

    public void ShowDialog(string text)
    {
        Debug.Log("Dialog: " + text);
        dialogs.Add(text);
        // The head is shown, not the new text, so a dialog added while A is open waits behind A.
        DialogText.text = dialogs[0];
        DialogText.gameObject.SetActive(true);
        DialogCloseButton.gameObject.SetActive(true);
    }

    public void CloseDialog()
    {
        // RemoveAt(0) throws ArgumentOutOfRangeException on an empty list, so this needs
        // DialogOpen to be true.
        dialogs.RemoveAt(0);
        DialogText.text = DialogOpen ? dialogs[0] : string.Empty;
        DialogText.gameObject.SetActive(DialogOpen);
        DialogCloseButton.gameObject.SetActive(DialogOpen);
    }
}
