/*
 * Keeps the resource bar in step with resource data broadcast through GameManager.UpdateResources.
 * While the component is enabled, each payload is split by numeric type key into Resource objects.
 * These are cached here and pushed into Game.Instance. A once-per-second UpdateResources call is
 * then restarted. That call copies each cached resource's LabelText into its label, refreshes the
 * upgrade arrows in city view and repositions the table at most once.
 */
using I2.Loc;
using SimpleJson;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using UnityEngine.Analytics;

public class UIResources : MonoBehaviour
{
    public void OnEnable()
    {
        // Subscribing in OnEnable and unsubscribing in OnDisable keeps the static event from
        // calling into a disabled or destroyed bar.
        GameManager.UpdateResources += OnResourcesUpdate;
    }
    
    public void OnDisable()
    {
        GameManager.UpdateResources -= OnResourcesUpdate;
    }

    void OnResourcesUpdate(JSONNode resourcesObject)
    {// update wood resource
        object t;
        // Keys are the numeric enum value as a string. A type missing from the payload keeps its
        // previously cached Resource.
        if (resourcesObject.TryGetValue(((int)Resource.TypeResource.Wood).ToString(), out t))
        {
            m_WoodResource = new Resource((JSONNode)t);
        }// update stone resource
        if (resourcesObject.TryGetValue(((int)Resource.TypeResource.Stone).ToString(), out t))
        {
            m_StoneResource = new Resource((JSONNode)t);
        }// update iron resource
        if (resourcesObject.TryGetValue(((int)Resource.TypeResource.Iron).ToString(), out t))
        {
            m_OreResource = new Resource((JSONNode)t);
        }// update food resource
        if (resourcesObject.TryGetValue(((int)Resource.TypeResource.Food).ToString(), out t))
        {
            m_FoodResource = new Resource((JSONNode)t);
        }// update silver resource
        if (resourcesObject.TryGetValue(((int)Resource.TypeResource.Silver).ToString(), out t))
        {
            m_SilverResource = new Resource((JSONNode)t);
        }

        // All five cached objects are passed on every time, including types absent from this
        // payload. Such a type carries its previous value, or null if it was never received.
        Game.Instance.setResource(m_WoodResource);
        Game.Instance.setResource(m_StoneResource);
        Game.Instance.setResource(m_OreResource);
        Game.Instance.setResource(m_FoodResource);
        Game.Instance.setResource(m_SilverResource);

        // update ui resources labels every second
        CancelInvoke("UpdateResources");
        // CancelInvoke first, so repeated payloads restart a single repeating call instead of
        // stacking several. The first call runs almost at once.
        InvokeRepeating("UpdateResources", 0.001f, 1.0f);

        if (resourcesTable != null)
        {
            resourcesTable.Reposition();
        }
    }

    public void UpdateResources()
    {
        if ( m_WoodResource != null )
        {
            // The text is only assigned when it differs from what is shown.
            if (  m_WoodLabel != null && !( m_WoodLabel.text.Equals( m_WoodResource.LabelText ) ) )
            {
                m_WoodLabel.text = m_WoodResource.LabelText;
            }
        }

        if ( m_StoneResource != null )
        {
            if ( m_StoneLabel != null && !( m_StoneLabel.text.Equals( m_StoneResource.LabelText ) ) )
            {
                m_StoneLabel.text = m_StoneResource.LabelText;
            }
        }

        if (m_SilverResource != null)
        {
            if (m_SilverLabel != null && !(m_SilverLabel.text.Equals(m_SilverResource.LabelText)))
            {
                m_SilverLabel.text = m_SilverResource.LabelText;
            }
        }

        if ( m_FoodResource != null )
        {
            if ( m_FoodLabel != null && !( m_FoodLabel.text.Equals( m_FoodResource.LabelText ) ) )
            {
                m_FoodLabel.text = m_FoodResource.LabelText;
            }
        }

        if ( m_OreResource != null )
        {
            if ( m_OreLabel != null && !( m_OreLabel.text.Equals( m_OreResource.LabelText ) ) )
            {
                m_OreLabel.text = m_OreResource.LabelText;
            }
        }

        // Upgrade arrows are refreshed on every tick, but only in city view.
        if (GameManager.inCityView)
        {
            if (GameManager.Instance != null)
            {
                GameManager.Instance.SetUpgradeArrowsForAvailableUpgrade();
            }
        }
        if (resourcesTable != null)
        {
            // StartCoroutine cannot run on an inactive GameObject, so the reposition is skipped
            // while the bar is hidden.
            if (this.gameObject.activeInHierarchy)
            {
                StartCoroutine(RepositionResourceGrid());
            }
        }
    }
    IEnumerator RepositionResourceGrid()
    {
        // Waiting for the end of the frame lets label sizes settle before layout. Because of
        // runOneTime, only the first tick repositions here; later repositioning comes from
        // OnResourcesUpdate.
        yield return new WaitForEndOfFrame();
        if (runOneTime)
        {
            resourcesTable.Reposition();
            runOneTime = false;
           
        }
    }

    /// <summary>
    /// These hold the last known value of each resource and stay null until a payload contains that
    /// type.
    /// </summary>
    Resource m_WoodResource;

    Resource m_StoneResource;

    Resource m_OreResource;

    Resource m_FoodResource;

    Resource m_SilverResource;

    [SerializeField]
    UILabel m_WoodLabel;

    [SerializeField]
    UILabel m_StoneLabel;

    [SerializeField]
    UILabel m_SilverLabel;

    [SerializeField]
    UILabel m_FoodLabel;

    [SerializeField]
    UILabel m_OreLabel;
   
    public UITable resourcesTable;
    bool runOneTime = true;
}
