/*
 * Controls the start screen. With at least one dot earned, it shows Next, scales the time label
 * and puts a shadow card on the canvas; otherwise it shows only Play. The card's animation follows
 * the last result: a lost dot is drawn as an extra dot that pops off, one or two failures get
 * their failure animations, and a success grows the newest dot. The user's popped and pushed flags
 * keep each animation to one showing and are saved. Update shows ads once, when the popped dot has
 * left the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using PhantomFactory;
using JBApp;
using JBUtilities;

public class StartMain : MainBehaviour
{
    private bool statusDotPopped = false;
    private bool statusAdsShowed = false;

    /// <summary>
    /// The reference size for the time label. ratio = cardDiameter / 150, so a card of 225 scales a
    /// 20-point font to 30.
    /// </summary>
    private float cardDiameter = 150;

    public void Start()
    {
        GameObject timeCard = GameObject.Find("TimeCard");
        Hidden buttonPlay = GameObject.Find("ButtonPlay").GetComponent<Hidden>();
        Hidden buttonNext = GameObject.Find("ButtonNext").GetComponent<Hidden>();

        base.Start();
        JB.Init(true);
        cardDiameter = JB.cardDiameter;
        App.User user = App.User.GetUserActive();
        if (user.maxDots > 0)
        {
            float ratio = cardDiameter / 150;
            JBUnity.Resize(timeCard, ratio);
            Text text = timeCard.GetComponent<Text>();
            text.fontSize = Mathf.RoundToInt(ratio * text.fontSize);
          
            buttonNext.Show();
            Card card;
            int nDots = user.maxDots;
            if (user.hasLostDot)
            {
                if (!user.popped) {
                    // maxDots has already dropped, so one dot is added back to become the dot that
                    // pops off.
                    nDots++;
                }
                card = Card.GetInstance(Card.TYPE_SHADOW, nDots, cardDiameter);
                if (!user.popped) {
                    card.PopDot();
                    user.popped = true;
                    statusDotPopped = true;
                }
                
            }
            else
            {
                card = Card.GetInstance(Card.TYPE_SHADOW, user.maxDots, cardDiameter);
                // Neither failure count 1 nor 2 means the last round succeeded, so the new dot is
                // grown once.
                if (user.numberFailed == 1)
                {
                    card.FirstFailedAnimate();
                }
                else if (user.numberFailed == 2)
                {
                    card.SecondFailedAnimate();
                }
                else { 
                    if (!user.pushed)
                    {
                        card.PushDotAnimate();
                        user.pushed = true;
                    }
                }
            }
            // Placed above the canvas origin by half a card plus 20.
            card.PutOn(JB.canvas, new Vector2(0, 20 + cardDiameter /2 ));

            user.UpdateUserLastAccess();

        }
        else {

            buttonPlay.Show();
        
        }
    }

    public void Update() { 
        if (!statusAdsShowed && statusDotPopped) { 
            GameObject dot = JB.GetDotPopped();
            if (dot != null && !Geometry.CheckPositionInnerScreen(dot.transform.position)) { 
                JB.ShowAds();
                statusAdsShowed = true;
            }
        }
    }

    protected override void Init()
    {
    }
}
