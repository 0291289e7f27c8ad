/*
 * Rotates a promoted game in a UI element. Starting shortly after Start and then every repeatRate
 * seconds, it picks a random entry whose icon name differs from skippedGame, shows its icon and
 * name, and stores a store link that PromoClick opens.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PromoFeature : MonoBehaviour
{
    [SerializeField]
    public List<PromoGame> promoGames = new List<PromoGame>();

    [SerializeField]
    public float repeatRate = 5.0f;

    private int rnd;
    /// <summary>
    /// PromoClick opens this default until the first pick replaces it.
    /// </summary>
    private string promoLink = "https://play.google.com/store/";
    private string promoName = "Game Name";

    public Text gametext;
    public Image promoIcon;
    public Sprite skippedGame;
    private int index;


    private void Start()
    {
        InvokeRepeating("Repeat", 0.1f, repeatRate);
    }
    private void Repeat()
    {
        // The scan runs first so the random retry loop below cannot spin forever when every entry
        // matches skippedGame; an empty list also returns here.
        bool hasCandidate = false;
        foreach (PromoGame game in promoGames)
        {
            if (game.Icon.name != skippedGame.name)
            {
                hasCandidate = true;
                break;
            }
        }
        if (!hasCandidate)
        {
            return;
        }
        do
        {
            rnd = UnityEngine.Random.Range(0, promoGames.Count);
        } while (promoGames[rnd].Icon.name == skippedGame.name);
        promoIcon.sprite = promoGames[rnd].Icon;
        gametext.text = promoGames[rnd].Name;
        promoLink = "https://play.google.com/store/apps/details?id=" + promoGames[rnd].Package;
        promoName = promoGames[rnd].Name;
    }

    public void PromoClick()
    {
        Application.OpenURL(promoLink);
    }

}
