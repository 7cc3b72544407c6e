using CalneNor;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows progress toward the next trophy as an animal icon crossing a 977-unit bar, with the trophy
/// icon at its far end and step markers in between. InitTrophy reads the saved trophy index; when
/// every trophy is earned it hides itself and clears isActive, which the controller treats as
/// endless mode. Each MoveToNewPos advances the animal by one step, the bar width divided by the
/// current trophy level, over one second in Update. Restart returns both icons to the positions
/// captured in Start before rebuilding.
/// </summary>
public class BasketballProgress : MonoBehaviour
{

    public Transform                     stepPlaceholder;
    public GameObject                    step;

    public Sprite[]                      trophies;
           float                         moveTime = 1f;

    public Image                         animalImage;
    public Image                         trophyImage;

    public ProgresState                  state;

    public bool                          isActive;

    public const float                   progressBarWidth = 977f;
    public float                         moveDist;

           Vector3                       animalInitialPos;
           Vector3                       trophyInitialPos;
           Vector3                       animalStartPos;
           Vector3                       animalEndPos;
           Vector3                       trophyEndPos;
           float                         moveTimer;

           Image[]                       steps;
    private const float                  defaultTrophyHeight = 83f;
    private int                          trophyLevel = 0;

           /// <summary>
           /// Captures the starting positions that Restart returns the icons to, since InitTrophy
           /// moves the trophy each time it runs.
           /// </summary>
           public void Start ()
        {
            animalInitialPos = animalImage.rectTransform.localPosition;
            trophyInitialPos = trophyImage.rectTransform.localPosition;
        }

        void InitPositions ()
        {
            animalStartPos = animalImage.rectTransform.localPosition;
            animalEndPos = animalStartPos;
            // Each move covers one step of the bar; with trophieLevels[trophyLevel] = 5 the animal
            // advances 977 / 5 = 195.4 units.
            animalEndPos.x += progressBarWidth / BasketballGameController.instance.trophieLevels [trophyLevel];
        }

        public void Restart ()
        {
            animalImage.rectTransform.localPosition = animalInitialPos;
            trophyImage.rectTransform.localPosition =  trophyInitialPos;

        InitTrophy ();
        }

        public void InitTrophy ()
        {
            trophyLevel = SavedData.GetInt ("trophieLevel");

            // Once the saved index passes the last sprite, every trophy is earned and the whole
            // bar is hidden.
            if (trophyLevel >= trophies.Length)
            {
                trophyImage.gameObject.SetActive (false);
                gameObject.SetActive (false);
                isActive = false;
            }
            else
            {
                isActive = true;

                // Finds whether any trophy is still unowned; the setup runs once, using
                // trophies[trophyLevel] instead of the loop's level.
                foreach (int trophieLevel in BasketballGameController.instance.trophieLevels)
                {
                    bool trophieOwned = SavedData.GetInt ("trophie" + trophieLevel + "owned") == 1;
                    if (!trophieOwned)
                    {
                    
                        // The trophy is shifted by the full bar width from its current spot, which
                        // is why Restart resets it to trophyInitialPos first.
                        trophyEndPos = trophyImage.rectTransform.localPosition;
                        trophyEndPos.x += progressBarWidth;
                        trophyImage.rectTransform.localPosition = trophyEndPos;
                        SetTrophyImage (trophies [trophyLevel]);

                        InitSteps ();
                        break;
                    }
                }
            }
        }

        void InitSteps ()
        {
            // Clears the markers of an earlier setup before placing new ones.
            foreach (Transform child in stepPlaceholder)
            {
                Destroy(child.gameObject);
            }
            
            var numberOfSteps = BasketballGameController.instance.trophieLevels[trophyLevel];
            var diffX = progressBarWidth / numberOfSteps;
            // Places numberOfSteps - 1 evenly spaced markers; for 5 levels they sit 195.4, 390.8,
            // 586.2 and 781.6 units from the prefab's own position.
            for (int i = 0; i < numberOfSteps - 1; i++)
            {
                var stepObj = Instantiate(step, stepPlaceholder);
                var pos = stepObj.GetComponent<Image> ().rectTransform.localPosition;
                pos.x += (diffX * (i + 1));
                stepObj.GetComponent<Image> ().rectTransform.localPosition = pos;
            }
        }

        void SetTrophyImage (Sprite _image)
        {
            // Scales any sprite to the 83-unit default height, then enlarges x and y by 0.2; a
            // 166-unit sprite gets 0.5, so x and y become 0.7 and z stays 0.5.
            float scale = defaultTrophyHeight / _image.rect.height;

            trophyImage.sprite = _image;
            trophyImage.SetNativeSize ();
            trophyImage.rectTransform.localScale = new Vector3 (1, 1, 1);
            trophyImage.rectTransform.localScale = new Vector3 (trophyImage.rectTransform.localScale.x * scale + 0.2f, trophyImage.rectTransform.localScale.y * scale + 0.2f, trophyImage.rectTransform.localScale.z * scale);
        }

        public void MoveToNewPos ()
        {
            if (isActive)
            {
                InitPositions ();
                moveTimer = 0;
                state = ProgresState.Moving;
            }
        }

        void MoveComplete ()
        {
            moveTimer = 0;
            state = ProgresState.InPlace;
        }

        void Update ()
        {
            switch (state)
            {
            case ProgresState.Moving:
                moveTimer += Time.deltaTime;
                // The timer is used directly as the lerp factor, which matches the one-second
                // moveTime, so the animal reaches its end position as the move completes.
                animalImage.rectTransform.localPosition = Vector3.Lerp (this.animalStartPos, animalEndPos, moveTimer);
                if (moveTimer >= this.moveTime)
                {
                    MoveComplete ();
                }
                break;
            }
        }

}
