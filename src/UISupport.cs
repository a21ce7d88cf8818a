/*
 * Runs the support screen. On enable it asks GameManager for the FAQ list and listens for the
 * answer. It builds one anchored row per question, or hides the FAQ section when the list is
 * empty. The four contact buttons each open the device mail client with a localized subject, and a
 * body holding the player's name, a tagged player id and device details. Rows are destroyed and
 * the listener is removed on disable.
 */
using SimpleJson;
using UnityEngine;

public class UISupport : MonoBehaviour
{
	[Header("Support Buttons")]
	public UIButton paymentIssues;
	public UIButton lostAccount;
	public UIButton reportABug;
	public UIButton feedback;
	
	[Header("")][SerializeField]
	public UIWidget faqHeader;
	[SerializeField] public UIWidget faqContent;
	[SerializeField] public UIGrid faqGrid;
	[SerializeField] public GameObject faqPrefab;
	[SerializeField] public UITable faqTable;
	[SerializeField] public UIScrollView scrollView;
    
    
    string m_emailMessage = string.Empty;
    string email = "support@game-help.example";
    
	void OnEnable()
	{
		GameManager.Instance.GetFrequentlyAskedQuestions();
		GameManager.UpdateFrequentlyAskedQuestions += OnUpdateFrequentlyAskedQuestions;
	}

	void OnDisable()
	{
		ClearElements();
		GameManager.UpdateFrequentlyAskedQuestions -= OnUpdateFrequentlyAskedQuestions;
	}
	
	void Start()
	{
		paymentIssues.isEnabled = true;
		lostAccount.isEnabled = true;
		reportABug.isEnabled = true;
		feedback.isEnabled = true;
	}

    public void SendSupporttMail (string subject)
    {
        // The player id sits between two random numbers from 100 to 999, since integer Range
        // excludes its upper bound. For example, 417, id 52 and 803 give 41752803.
        m_emailMessage = I2.Loc.ScriptLocalization.ContactPlayerMessagePredefinedText.Replace("{PLAYER_NAME}", Game.Instance.User.Name) + " ### " + UnityEngine.Random.Range(100, 1000) + Game.Instance.User.Id + UnityEngine.Random.Range(100, 1000) + "\n---\n";
        // We need to use an escape URL to replace weird characters
        string body = MyEscapeURL(m_emailMessage + "\n\n\n\n________\n\nPlease Do Not Modify This\n\nModel: " + SystemInfo.deviceModel + "\n\nOS: " + SystemInfo.operatingSystem + "\n\n________");

        // Subject and body are both escaped because mailto reads them as URL query values.
        Application.OpenURL("mailto:" + email + "?subject=" + MyEscapeURL(subject) + "&body=" + body);
    }
    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
    
    public void SendPaymentsMail() 
    {
        SendSupporttMail(I2.Loc.ScriptLocalization.ContactPaymentIssuesButton); 
    }
    
    public void SendLostAccountMail()
    {
        SendSupporttMail(I2.Loc.ScriptLocalization.ContactLostAccountButton); 
    }

    public void SendReportABugMail()
    {
        SendSupporttMail(I2.Loc.ScriptLocalization.ContactReportBugButton); 
    }
    public void SendFeedbackMail()
    {
        SendSupporttMail(I2.Loc.ScriptLocalization.ContactFeedbackButton); 
    }

	void OnUpdateFrequentlyAskedQuestions(JSONArray faqArray)
	{
		if (faqArray.Count > 0)
		{
			NGUITools.SetActive(faqHeader.gameObject, true);
			NGUITools.SetActive(faqContent.gameObject, true);

			foreach (JSONNode faq in faqArray)
			{
				string question = ConvertJson.ToString(faq.GetValue("question"));
				string answer = ConvertJson.ToString(faq.GetValue("answer"));
				
				GameObject go = NGUITools.AddChild(faqGrid.gameObject, faqPrefab);
				UIWidget go_wid = go.GetComponent<UIWidget>();
				go_wid.leftAnchor.target = scrollView.transform;
				// Offsets of 20 and -20 inset each row 20 pixels from both scroll view edges.
				// ResetAndUpdateAnchors applies this at once, so the grid repositions rows at
				// their final width.
				go_wid.leftAnchor.absolute = 20;
				go_wid.rightAnchor.target = scrollView.transform;
				go_wid.rightAnchor.absolute = -20;
				go_wid.ResetAndUpdateAnchors();

				UIFrequentlyAskedQuestion ui_faq = go.GetComponent<UIFrequentlyAskedQuestion>();

				ui_faq.Set(question, answer);
			}

			faqGrid.Reposition();
			faqTable.Reposition();
		}
		else
		{
			NGUITools.SetActive(faqHeader.gameObject, false);
			NGUITools.SetActive(faqContent.gameObject, false);
		}

		// The UI is unblocked on both paths, including when the list is empty.
		GameManager.Instance.UnBlockUI();
	}

	void ClearElements()
	{
		// Rows are left in place while GameManager.isShuttingDown is set.
		if(!GameManager.isShuttingDown)
		{
			while (faqGrid.transform.childCount > 0)
			{
				NGUITools.Destroy(faqGrid.transform.GetChild(0).gameObject);
			}
		}
	}
}
