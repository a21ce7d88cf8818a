/*
 * Connects a search box and its search and cancel buttons to alliance lookups through GameManager.
 * Searching is enabled only once the text has at least three characters. Clearing the text,
 * whether on enable or through cancel, disables search again; cancel also empties the list and
 * requests with a null query.
 */
using UnityEngine;

public class UISearchAlliance : MonoBehaviour {

    public UIJoinAllianceTab joinView;
    public UIButton searchButton;
    public UIButton cancelButton;
    public UIInput inputBox;
    private void Start()
    {

        // The listeners are added once in Start, and search passes the raw input text.
        EventDelegate.Add(searchButton.onClick, new EventDelegate.Callback(() => {
            GameManager.Instance.GetJoinAlliances(inputBox.value);
        }));

        EventDelegate.Add(cancelButton.onClick, new EventDelegate.Callback(() => {
            OnCancelButtonClicked();
        }));
        EventDelegate.Add(inputBox.onChange, new EventDelegate.Callback(() =>
        {
            OnSearchTextChanged();
        }));
    }

    private void OnSearchButtonClicked (){    
       joinView.ClearList();
        GameManager.Instance.GetJoinAlliances(inputBox.value);
    }

    private void OnSearchTextChanged()
    {
        SetUpUI();
    }

    private void OnCancelButtonClicked()
    {
        inputBox.value = string.Empty;
        SetUpUI();
        joinView.ClearList();
        GameManager.Instance.GetJoinAlliances(null);
    }

    private void SetUpUI()
    {
        // Example: "ab" disables search and hides cancel, while "abc" enables search and shows
        // cancel.
        if (inputBox.value != null && inputBox.value.Length >= 3)
        {
            searchButton.isEnabled = true;
            cancelButton.gameObject.SetActive(true);
        }
        else
        {
            searchButton.isEnabled = false;
            cancelButton.gameObject.SetActive(false);
        }
    }

    private void OnEnable()
    {
        inputBox.value = string.Empty;
        SetUpUI();
    }
}
