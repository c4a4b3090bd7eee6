/*
 * Builds card game objects: a prefab chosen by type and resized to the card diameter, filled with
 * numberDots dots laid out in rings, then given a circle collider and a black material. One Card
 * wrapper per type is kept and reused, so each GetInstance call reconfigures it and points it at a
 * newly added game object. A returned Card must be used before the next call for the same type.
 * WhenDrop matches a dragged card to a target by distance and child count, counts down
 * JB.numberCardShow and ends the game at zero. A close mismatch records a wrong match instead.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using JBApp;

namespace PhantomFactory
{
    public class Card : Phantom
    {
        public const int TYPE_FROM = 0;
        public const int TYPE_DEST = 1;
        public const int TYPE_SHADOW = 2;
        public const string TAG = "Card";

        /// <summary>
        /// Dot prefab type for each card type; shadow cards get red dots.
        /// </summary>
        static Dictionary<int, int> dotsTypeMapping = new Dictionary<int, int> {
            {TYPE_FROM, Dot.TYPE_FROM},
            {TYPE_DEST, Dot.TYPE_DEST},
            {TYPE_SHADOW, Dot.TYPE_RED}
        };
        static Dictionary<int, string> prefabNames = new Dictionary<int, string>{
            {TYPE_FROM, "CardFrom"},
            {TYPE_DEST, "CardDest"},
            {TYPE_SHADOW, "CardShadow"}
        };

        /// <summary>
        /// Prefabs are loaded once, when the class is first used, so JB must be able to
        /// resolve prefab names by then.
        /// </summary>
        static Dictionary<int, GameObject> prefabs = new Dictionary<int, GameObject>{
            {TYPE_FROM, JB.GetPrefab(prefabNames[TYPE_FROM])},
            {TYPE_DEST, JB.GetPrefab(prefabNames[TYPE_DEST])},
            {TYPE_SHADOW, JB.GetPrefab(prefabNames[TYPE_SHADOW])}
        };
        /// <summary>
        /// One wrapper per card type, null until first requested.
        /// </summary>
        static Dictionary<int, Card> instances = new Dictionary<int, Card>
        {
            {TYPE_FROM, null},
            {TYPE_DEST, null},
            {TYPE_SHADOW, null},
        };

        public int numberDots { get; private set; }
        public int type { get; private set; }
        /// <summary>
        /// `new` hides the base member of the same name, so code holding a Phantom reference sees
        /// the base value, not this one.
        /// </summary>
        public new float dotDiameter { get; private set; }

        private Card(int t, int nDots, float cardDiameter)
        {
            Construct(t, nDots, cardDiameter, calculateDotDiameter(nDots, cardDiameter));
        }

        private Card(int t, int nDots, float cardDiameter, float _dotDiameter)
        {
            Construct(t, nDots, cardDiameter, _dotDiameter);
        }

        public static Card GetInstance(int t, int nDots, float cardDiameter)
        {

            // Shadow cards use 70% of JB's dot size; for example, 20 becomes 14.
            float d = JB.dotDiameter;
            if (t == TYPE_SHADOW)
            {
                d *= 0.7f;
            }

            return CreateInstance(t, nDots, cardDiameter, d);
        }

        public static Card GetInstance(int t, int nDots, float cardDiameter, float _dotDiameter)
        {
            return CreateInstance(t, nDots, cardDiameter, _dotDiameter);
        }

        private static Card CreateInstance(int t, int nDots, float cardDiameter, float _dotDiameter)
        {
            Card card = instances[t];
            if (card == null)
            {
                card = new Card(t, nDots, cardDiameter, _dotDiameter);
                instances[t] = card;
            }
            // Reapplied on every call because a reused wrapper still holds the previous card's
            // settings.
            card.Construct(t, nDots, cardDiameter, _dotDiameter);

            // Adds a new game object each call; the wrapper's earlier object stays in the scene.
            card.GetBody();
            return card;
        }
        private void Construct(int t, int nDots, float cardDiameter, float _dotDiameter)
        {
            dotDiameter = _dotDiameter;
            type = t;
            numberDots = nDots;
            diameter = cardDiameter;
        }

        public static float calculateDotDiameter(int nDots, float cardDiameter)
        {

            return JB.CalculateDotDiameter(nDots, cardDiameter);
        }

        private void GetBody()
        {
            DrawBorder();
            PushDots();
            AddComponent();

        }

        private void DrawBorder()
        {
            this.gameObject = JB.AddGameObject(prefabs[type]);
            this.Resize(this.diameter);
        }

        /// <summary>
        /// Places dots in rings: ring i holds classDotNumbers[i] dots at radius i × dotDiameter, so
        /// ring 0 sits at the centre. The classDotNumbers entries must add up to at least
        /// numberDots, or the ring index runs past the list.
        /// </summary>
        private void PushDots()
        {
            Vector2 vector = new Vector2(0, 0);
            int j = 0;

            int i = 0;
            int count = 0;
            float interval = 0;
            float intervalMin = 0;
            float _angle = 0;
            float ringStartAngle = 0;
            List<int> classDotNumbers = JB.CalculateNumberClassDots(numberDots);
            while (true)
            {
                // The dot whose count equals half the ring size snaps to an even spacing from the
                // ring start, and the others step by a random angle between intervalMin and
                // interval. For a ring of 6 with a maximum of 8, steps are 45°–60°, and the dot
                // with count 3 lands on ringStart + 240°.
                if (count == Mathf.Floor(classDotNumbers[i] / 2))
                {
                    _angle = ringStartAngle + (count + 1) * interval;
                }
                else
                {
                    _angle = _angle + intervalMin + UnityEngine.Random.value * (interval - intervalMin);
                }
                // A radius jitter of up to ±dotDiameter/40 per axis.
                float jitterX = (0.5f - UnityEngine.Random.value) * this.dotDiameter / 20;
                float jitterY = (0.5f - UnityEngine.Random.value) * this.dotDiameter / 20;
                vector.x = i * (this.dotDiameter + jitterX) * Mathf.Cos(_angle);
                vector.y = i * (this.dotDiameter + jitterY) * Mathf.Sin(_angle);
                // Only the first, central dot gets a larger offset of up to ±dotDiameter/8.
                if (j == 0)
                {
                    vector.x += (0.5f - UnityEngine.Random.value) * this.dotDiameter / 4;
                    vector.y += (0.5f - UnityEngine.Random.value) * this.dotDiameter / 4;
                }
                count++;
                PushDot(vector);
                j++;
                // The stop test comes before the ring advance, so after the last dot no further
                // ring is read.
                if (j >= numberDots)
                {
                    break;
                }
                if (count == classDotNumbers[i])
                {
                    i++;
                    count = 0;
                    interval = 2 * Mathf.PI / classDotNumbers[i];
                    intervalMin = 2 * Mathf.PI / JB.maxNumberClassDots[i];
                    // Each ring is turned by a further random 0–180° from the previous ring's
                    // start.
                    ringStartAngle = ringStartAngle + Mathf.PI * UnityEngine.Random.value;
                    _angle = ringStartAngle;
                }
              
            }
        }

        private void PushDot(Vector2 pos)
        {

            Dot dot = Dot.GetInstance(dotsTypeMapping[type], this.dotDiameter);
            dot.PutOn(this.gameObject, pos);
        }

        /// <summary>
        /// The prefab must carry a Renderer; the collider matches the card's diameter.
        /// </summary>
        private void AddComponent()
        {

            CircleCollider2D collider = this.gameObject.AddComponent<CircleCollider2D>();
            collider.radius = this.diameter / 2;

            Renderer rend = this.gameObject.GetComponent<Renderer>();

            rend.material.color = Color.black;
        }

        public void SetDraggable()
        {

            this.gameObject.AddComponent<Draggable>();
        }

        public void SetDroppable()
        {
            this.gameObject.AddComponent<Droppable>();
        }

        /// <summary>
        /// Subscribes WhenDrop to the static Droppable event.
        /// </summary>
        public static void ListenDropEvent()
        {
            Droppable.OnDropObject += WhenDrop;
        }

        public static void WhenDrop(GameObject drag, GameObject drop)
        {
            // Drops farther than half a card diameter from the target are ignored, with no sound
            // and no wrong match.
            float distance = Vector2.Distance(drag.transform.position, drop.transform.position);
            if (distance < JB.cardDiameter / 2)
            {
                // Cards match when they hold the same number of children, that is, dots.
                if (drag.transform.childCount == drop.transform.childCount)
                {

                    // The end time is taken before the final pair is hidden. JB.EndGame runs only
                    // after the hiding and the sound.
                    JB.numberCardShow--;
                    if (JB.numberCardShow <= 0)
                    {
                        JB.SetGameTimeEnd();

                    }
                    drag.AddComponent<Hidden>();
                    drop.AddComponent<Hidden>();
                    JBSound.Play("Matched");
                    if (JB.numberCardShow <= 0)
                    {
                        JB.EndGame(false);
                    }
                }
                else
                {
                    JBSound.Play("Failed");
                    App.User.MatchWrong();
                }
            }
        }
        /// <summary>
        /// Knocks off the card's last child dot with a physics body so it flies off screen. It is
        /// registered with JB so StartMain can tell when it has left the screen.
        /// </summary>
        public void PopDot()
        {
            Transform lastDot = this.gameObject.transform.GetChild(this.gameObject.transform.childCount - 1);
            GameObject lastObj = lastDot.gameObject;
            JB.SetDotPopped(lastObj);
            lastObj.AddComponent<Rigidbody2D>();
            Rigidbody2D rigidbody = lastObj.GetComponent<Rigidbody2D>();
            // Fixed launch values combined with a strong gravity scale throw the dot up and then
            // quickly down.
            rigidbody.velocity = new Vector2(500, 1000);
            rigidbody.gravityScale = 200;
            CircleCollider2D circleCollider = lastObj.AddComponent<CircleCollider2D>();
            circleCollider.radius = this.dotDiameter / 2;
            lastObj.AddComponent<Draggable>();
            JBSound.Play("PopDot");
        }


        /// <summary>
        /// Grows the newest dot with a Zoom from ratio 0 to 1 and plays the push sound.
        /// </summary>
        public void PushDotAnimate()
        {
            Transform lastDot = this.gameObject.transform.GetChild(this.gameObject.transform.childCount - 1);
            GameObject lastObj = lastDot.gameObject;
            lastObj.AddComponent<Zoom>();
            Zoom zoom = lastObj.GetComponent<Zoom>();
            zoom.ratioFrom = 0;
            zoom.ratioDest = 1;
            JBSound.Play("PushDot");
        }

        /// <summary>
        /// The first failure makes the newest dot pulse downward only, with a limit of 0.5. The
        /// second failure makes it blink.
        /// </summary>
        public void FirstFailedAnimate()
        {
            Transform lastDot = this.gameObject.transform.GetChild(this.gameObject.transform.childCount - 1);
            GameObject lastObj = lastDot.gameObject;
            lastObj.AddComponent<Pant>();
            Pant pant = lastObj.GetComponent<Pant>();
            pant.ratioDeltaLimit = 0.5f;
            pant.scaleDownOnly = true;
        }
        public void SecondFailedAnimate()
        {
   
            Transform lastDot = this.gameObject.transform.GetChild(this.gameObject.transform.childCount - 1);
            GameObject lastObj = lastDot.gameObject;
            lastObj.AddComponent<Blinking>();
        }

    }
}
