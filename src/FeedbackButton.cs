/*
 * Runs a two-step feedback button. The first press relabels it and plays the tween that reveals
 * the input. The second press checks the text and sends it through
 * DatabaseController.LeaveFeedback. The listing flag decides whether the current exchange's
 * listing id is attached, and whether success opens the karma menu or goes back a menu.
 * ResetFeedback returns everything to step one.
 */
using UnityEngine;
using System;
using SimpleJSON;

public class FeedbackButton : MonoBehaviour
{
	public UIButton[] buttons;
	public UILabel buttonLabel;
    public UIPlayTween tween;
    public UIInput feedback;
    public UILabel message;
    public bool listing;

	/// <summary>
	/// Step counter: 1 before the form is shown, 2 once it is open. Only ResetFeedback sets it back
	/// to 1, so after a failed submit the form stays in step 2 and the next press retries the send.
	/// </summary>
	private int _state = 1;
	
	public void Submit() 
    {
        switch (_state)
        {
            case 1:
                buttonLabel.text = "Submit Feedback";
                tween.Play(true);
                _state++;
                break;
            case 2:
                // Null or empty text is rejected with a message that depends on listing, and no
                // request is made. Text made only of whitespace still passes this check.
                if (String.IsNullOrEmpty(feedback.value))
                {
                    message.text = listing
                        ? "Please leave your feedback.  You can also skip this if you prefer."
                        : "There isn't much point in submitting a blank feedback form.";
                }
                else
                {
                    SetEnabled(false);
                    if(listing)
                        DatabaseController.LeaveFeedback(FeedbackCallback, feedback.value, ExchangeDetails.listing.id);
                    else
                        DatabaseController.LeaveFeedback(FeedbackCallback, feedback.value, null);
                }
                break;
        }
    }

    private void FeedbackCallback(DatabaseResponse response, JSONNode node)
    {
        switch(response)
        {
            case DatabaseResponse.SUCCESS:
                if(listing)
                    Menu.SetMenu(MenuEnum.Karma, true);
                else
                    Menu.Back(true);
                ResetFeedback();
            break;
            default:
                if (node != null && node["error"] != null)
                    message.text = node["error"].Value;
                else
                    message.text = "An unknown error has occurred.  Please try again.";
                break;
        }

        SetEnabled();
    }

    private void SetEnabled(bool enable = true)
    {
        foreach (var button in buttons)
        {
            button.enabled = enable;
        }
    }

    public void ResetFeedback()
    {
        Debug.Log("reset");
        tween.Play(false);
        buttonLabel.text = "Give Feedback";
        message.text = null;
        feedback.value = null;
        _state = 1;
    }
}
