using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class UISetCountryFlag : MonoBehaviour {

    //flag sprite
    public UISprite flag;
    public bool isAlliance = false;

    void Awake()
    {
        //get sprite component
        if(flag == null)
        {
            flag = GetComponent<UISprite>();
        }
    }

    void OnEnable()
    {
        if(isAlliance)
        {
            //only if an alliance profile is selected
            if(UIAllianceProfile.selectedAlliance != null)
            {
                //set alliance countryCode
                OnCountryCodeChange(UIAllianceProfile.selectedAlliance.CountryCode);
            }

            //update listener on game manager for alliance country change
            GameManager.UpdateAllianceCountry += OnCountryCodeChange;
        }
        else
        {
            if (Game.Instance.User != null)
            {
                //set player countryCode if it exists
                OnCountryCodeChange(Game.Instance.User.CountryCode);
            }

            //update listener on game manager for user country change
            GameManager.UpdateUserCountry += OnCountryCodeChange;
        }
    }

    void OnDisable()
    {
        //remove listener
        if(isAlliance)
        {
            GameManager.UpdateAllianceCountry -= OnCountryCodeChange;
        }
        else
        {
            GameManager.UpdateUserCountry -= OnCountryCodeChange;
        }
    }

    private void OnCountryCodeChange(string code)
    {
        //update flag sprite for changed user/alliance
        flag.spriteName = code;
    }
}
