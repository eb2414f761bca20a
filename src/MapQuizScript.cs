/*
 * Runs one round of a map quiz. Start picks the category's locations, map sprite and original
 * image size, shuffles the list and asks about its first entry. Each player in turn places a pin
 * by pointer (through MapScript) or with the arrow keys. Return, the first joystick button or
 * NextPlayer then records a PinAnswer holding the pin's original-image position and its on-screen
 * distance to the hidden Destination marker. Once the answer count equals
 * GameReferrer.players.Count, the map can swap to a border sprite and every answer is drawn and
 * listed closest first. The closest players get a star, and StartScoreScreen can load the Score
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

[RequireComponent(typeof(HorizontalLayoutGroup))]
public class MapQuizScript : MonoBehaviour
{
    public GameObject Dialog;
    public GameObject NextPlayerButton;
    public GameObject ResultRows;
    public GameObject PlayerRow;
    public GameObject ContinueButton;
    public UnityEngine.UI.Text ContinueText;
    public UnityEngine.UI.Text Question;
    public UnityEngine.UI.Image Map;
    public UnityEngine.UI.Image Destination;
    public UnityEngine.UI.Image Pin;
    public UnityEngine.UI.Image Avatar;
    /// <summary>
    /// Converts between positions on the displayed map and pixel coordinates of the original image
    /// set by SetOriginalSize; its stored pin position feeds each PinAnswer.
    /// </summary>
    public MapScript map;
    public AudioSource ClickAudio;

    /// <summary>
    /// One entry per confirmed answer, in answer order; its count against the player count decides
    /// whether the round is finished.
    /// </summary>
    readonly List<PinAnswer> _answers = new List<PinAnswer>();
    /// <summary>
    /// The location asked this round; Update flips its Y against the map height, so Y counts down
    /// from the top edge of the original image.
    /// </summary>
    private LocationData _locationData;

    /// <summary>
    /// Applied to an on-screen distance after map.GetScale has turned it into original-image
    /// pixels; set per category in Start.
    /// </summary>
    float distanceMultiplicator = 1.0f;
    /// <summary>
    /// Starts at -1 so the first Update always places Destination and centres Pin.
    /// </summary>
    int lastWidth = -1;
    /// <summary>
    /// Seconds the arrow keys have been held without a break; drives the pin's acceleration.
    /// </summary>
    float pressTime;
    float maxAcceleration = 2.5f;

    public class PinAnswer
    {
        public int PlayerId;
        public double X;
        public double Y;
        public float Distance;

        /// <summary>
        /// The distance is measured in screen space between the pin's position lowered and moved
        /// left by half its size and the destination's position lowered by half its height, so both
        /// images must already sit where the player sees them.
        /// </summary>
        public PinAnswer(int playerId, double x, double y, Image destination, Image pin)
        {
            PlayerId = playerId;
            X = x;
            Y = y;
            Vector2 posPin = new Vector2(pin.rectTransform.position.x - pin.rectTransform.rect.width / 2, pin.rectTransform.position.y - pin.rectTransform.rect.height / 2);
            Vector2 posDest = new Vector2(destination.rectTransform.position.x, destination.rectTransform.position.y - destination.rectTransform.rect.height / 2);
            Distance = Vector2.Distance(posPin, posDest);
        }
    }

    /// <summary>
    /// Name is a localisation key; X and Y are pixels in the original map image.
    /// </summary>
    public class LocationData
    {
        public string Name;
        public float X;
        public float Y;

        public LocationData(string name, float x, float y)
        {
            Name = name;
            X = x;
            Y = y;
        }
    }


    // Use this for initialization
    void Start()
    {
        GameReferrer.InitGamepad();
        GameReferrer.AddTestDataIfNeeded();

        //In Landscape
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        List<LocationData> locations = new List<LocationData>();
        if (GameReferrer.CurrentQuestionType == GameReferrer.Categories.MAP_EUROPE)
        {
            locations.Add(new LocationData("Paris", 738, 680));
            locations.Add(new LocationData("London", 682, 586));
            locations.Add(new LocationData("Berlin", 988, 548));
            locations.Add(new LocationData("Madrid", 599, 950));
            locations.Add(new LocationData("Vienna", 1056, 702));
            locations.Add(new LocationData("Rome", 968.0f, 905.0f));
            locations.Add(new LocationData("Prague", 1012.0f, 637.0f));
            locations.Add(new LocationData("Budapest", 1118.0f, 727.0f));
            locations.Add(new LocationData("Dublin", 540.0f, 520.0f));
            locations.Add(new LocationData("Amsterdam", 794.0f, 556.0f));
            locations.Add(new LocationData("Brussels", 782.0f, 610.0f));
            locations.Add(new LocationData("Copenhagen", 968.0f, 426.0f));
            locations.Add(new LocationData("Stockholm", 1094.0f, 274.0f));
            locations.Add(new LocationData("Bern", 852.0f, 748.0f));
            locations.Add(new LocationData("Warsaw", 1162.0f, 564.0f));
            locations.Add(new LocationData("Bratislava", 1074.0f, 706.0f));
            locations.Add(new LocationData("Minsk", 1310.0f, 498.0f));
            locations.Add(new LocationData("Kiev", 1378.0f, 626.0f));
            locations.Add(new LocationData("Bucharest", 1278.0f, 830.0f));
            locations.Add(new LocationData("Oslo", 928.0f, 246.0f));
            locations.Add(new LocationData("Helsinki", 1251.0f, 234.0f));
            locations.Add(new LocationData("Moskau", 1540.0f, 425.0f));
            locations.Add(new LocationData("Tallinn", 1248.0f, 268.0f));
            locations.Add(new LocationData("Riga", 1233.0f, 375.0f));
            locations.Add(new LocationData("Vilnius", 1260.0f, 467.0f));
            locations.Add(new LocationData("Zagreb", 1048.0f, 783.0f));
            locations.Add(new LocationData("Sarajevo", 1103.0f, 846.0f));
            locations.Add(new LocationData("Athen", 1223.0f, 1023.0f));
            locations.Add(new LocationData("Tirana", 1135.0f, 924.0f));
            locations.Add(new LocationData("Ljubljana", 1014.0f, 774.0f));
            // Each branch sets the multiplier, original size and sprite together, because
            // ConvertX, ConvertY and GetScale divide by that size and the location coordinates are
            // in that image's pixels.
            distanceMultiplicator = 3.106f;
            map.SetOriginalSize(1911, 1075);
            Map.sprite = Resources.Load<Sprite>("europe");
            // Europe and America align the map right and move the question left; Asia aligns the
            // map left and keeps the default question layout.
            GameObject.Find("MapImage").GetComponent<GravityContentScript>().gravity = GravityContentScript.Gravity.Right;
            AlignQuestionToLeft();
        }
        else if (GameReferrer.CurrentQuestionType == GameReferrer.Categories.MAP_ASIA)
        {
            locations.Add(new LocationData("Taipei", 1145f, 494f));
            locations.Add(new LocationData("Tokyo", 1558f, 211f));
            locations.Add(new LocationData("Osaka", 1462f, 240f));
            locations.Add(new LocationData("Seoul", 1268f, 160f));
            locations.Add(new LocationData("Beijing", 1027f, 90f));
            locations.Add(new LocationData("Shanghai", 1142f, 334f));
            locations.Add(new LocationData("Hong Kong", 976f, 562f));
            locations.Add(new LocationData("Ho Chi Minh City", 805f, 835f));
            locations.Add(new LocationData("Bangkok", 666f, 768f));
            locations.Add(new LocationData("Kuala Lumpur", 692f, 1012f));
            locations.Add(new LocationData("Singapore", 742f, 1052f));
            locations.Add(new LocationData("Bengaluru", 144f, 786f));
            locations.Add(new LocationData("New Delhi", 136f, 405f));
            locations.Add(new LocationData("Hanoi", 787f, 593f));
            locations.Add(new LocationData("Vientiane", 714f, 667f));
            locations.Add(new LocationData("Phnom Penh", 766f, 819f));
            locations.Add(new LocationData("Naypyidaw", 565f, 624f));
            locations.Add(new LocationData("Dhaka", 436f, 525));
            locations.Add(new LocationData("Kathmandu", 320f, 426));
            locations.Add(new LocationData("Thimphu", 418f, 432));
            locations.Add(new LocationData("Manila", 1131f, 747));
            locations.Add(new LocationData("Davao", 1233f, 919));
            locations.Add(new LocationData("Manado", 1219f, 1050));
            locations.Add(new LocationData("Pyongyang", 1240f, 117f));
            locations.Add(new LocationData("Busan", 1316f, 226f));
            locations.Add(new LocationData("Fukuoka", 1346f, 271f));
            locations.Add(new LocationData("Hiroshima", 1392f, 249f));
            distanceMultiplicator = 4.127f;
            map.SetOriginalSize(2131, 1199);
            Map.sprite = Resources.Load<Sprite>("asia");
            GameObject.Find("MapImage").GetComponent<GravityContentScript>().gravity = GravityContentScript.Gravity.Left;
        }
        else if (GameReferrer.CurrentQuestionType == GameReferrer.Categories.MAP_AMERICA)
        {
            locations.Add(new LocationData("Seattle", 149f, 127f));
            locations.Add(new LocationData("Portland", 141f, 196f));
            locations.Add(new LocationData("San Francisco", 147f, 434f));
            locations.Add(new LocationData("Los Angeles", 242f, 537f));
            locations.Add(new LocationData("Phoenix", 383f, 553f));
            locations.Add(new LocationData("Dallas", 730f, 572f));
            locations.Add(new LocationData("Houston", 762f, 652f));
            locations.Add(new LocationData("New Orleans", 883f, 647f));
            locations.Add(new LocationData("Atlanta", 1013f, 546f));
            locations.Add(new LocationData("Nashville", 958f, 478f));
            locations.Add(new LocationData("Indiana", 972f, 374f));
            locations.Add(new LocationData("Kansas City", 780f, 394f));
            locations.Add(new LocationData("Denver", 544f, 375f));
            locations.Add(new LocationData("Minneapolis", 811f, 213f));
            locations.Add(new LocationData("Chicago", 939f, 311f));
            locations.Add(new LocationData("Detroit", 1043f, 298f));
            locations.Add(new LocationData("Miami", 1108f, 755f));
            locations.Add(new LocationData("Jacksonville", 1074f, 637f));
            locations.Add(new LocationData("Charlotte", 1093f, 504f));
            locations.Add(new LocationData("Washington DC", 1180f, 400f));
            locations.Add(new LocationData("New York City", 1250f, 347f));
            distanceMultiplicator = 3.754f;
            map.SetOriginalSize(1422, 800);
            Map.sprite = Resources.Load<Sprite>("usa");
            GameObject.Find("MapImage").GetComponent<GravityContentScript>().gravity = GravityContentScript.Gravity.Right;
            AlignQuestionToLeft();
        }
        else
        {
            // Any category other than the three named ones falls through to this set.
            locations.Add(new LocationData("Mars 2 Lander (USSR)", 1242f, 858f));
            locations.Add(new LocationData("Mars 3 Lander (USSR)", 74f, 859f));
            locations.Add(new LocationData("Mars 6 Lander (USSR)", 862f, 710f));
            locations.Add(new LocationData("Curiosity (USA)", 1752f, 696f));
            locations.Add(new LocationData("Beagle 2 Lander (UK)", 1485f, 507f));
            locations.Add(new LocationData("MER Opportunity Rover (USA)", 940f, 582f));
            locations.Add(new LocationData("Mars Pathfinder Rover (USA)", 784f, 460f));
            locations.Add(new LocationData("Viking 1 Lander (USA)", 699f, 439f));
            locations.Add(new LocationData("Viking 2 Lander (USA)", 1734f, 258f));
            locations.Add(new LocationData("Arsia Mons Mosaic", 288f, 623f));
            locations.Add(new LocationData("Albor Tholus Day & Night", 1828f, 462f));
            locations.Add(new LocationData("Tholus Summit", 1826f, 379f));
            locations.Add(new LocationData("Aureum Chaos", 818f, 591f));
            locations.Add(new LocationData("Arsinoes Chaos", 812f, 615f));
            locations.Add(new LocationData("Iani Chaos", 872f, 577f));
            locations.Add(new LocationData("Happy Face Crater", 796f, 907f));
            locations.Add(new LocationData("Mamers Vallis", 1080f, 380f));
            locations.Add(new LocationData("Sabis Vallis", 104f, 599f));
            locations.Add(new LocationData("Tinjar Vallis", 1722f, 396f));
            locations.Add(new LocationData("Apsus Vallis", 1716f, 351f));
            locations.Add(new LocationData("Ophir Chasma Dunes", 554f, 594f));
            // 17.8 = 21344.0/1200; in km
            distanceMultiplicator = 17.8f;
            map.SetOriginalSize(1911, 1075);
            Map.sprite = Resources.Load<Sprite>("mars");
            // Here the image is not aspect-fitted and its offsets are zeroed, so its rect matches
            // its anchors exactly.
            GameObject.Find("MapImage").GetComponent<GravityContentScript>().aspectMode = GravityContentScript.AspectMode.None;
            GameObject.Find("MapImage").GetComponent<RectTransform>().offsetMin = new Vector2(0f, 0f);
            GameObject.Find("MapImage").GetComponent<RectTransform>().offsetMax = new Vector2(0f, 0f);
            AlignQuestionToLeft();
        }

        // Shuffling and then taking index 0 picks a random location; the list is not empty here
        // because every branch adds entries.
        Utils.Shuffle(locations);
        _locationData = locations[0];
        //Translate the object name
        Question.text = Localizer.GetStringForKey("Where is %1?", Localizer.GetStringForKey(_locationData.Name, string.Empty));

        Pin.sprite = Resources.Load<Sprite>(GameReferrer.players[GameReferrer.CurrentPlayerIndex].pinResourceName);
        SetPlayerAvatar();

        Vector3 scale = GameObject.Find("Canvas").GetComponent<RectTransform>().localScale;
        // Sized from the canvas scale the same way MapScript sizes Pin, so marker and pin match; a
        // scale of 0.5 gives 50 by 50.
        Destination.GetComponent<RectTransform>().sizeDelta = new Vector2(100 * scale.x, 100 * scale.x);

    }

    // Update is called once per frame
    void Update()
    {
        //test if Dialog should be opened
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            ShowDialog();
        }

        //Gamepad controls
        float accelDistance = pressTime;
        // The step grows with hold time until maxAcceleration and is then scaled by screen width;
        // held 3 s at width 1920 gives 2.5 × 4.8 = 12 units per frame.
        if (accelDistance > maxAcceleration)
        {
            accelDistance = maxAcceleration;
        }

        accelDistance *= Screen.width / 400.0f;  //faster movement with higher res 

        // Held keys add up, so two arrows held together move the pin diagonally.
        bool gamepad = false;
        if (Input.GetKey(KeyCode.UpArrow))
        {
            Pin.rectTransform.anchoredPosition += Vector2.up * accelDistance;
            gamepad = true;
        }

        if (Input.GetKey(KeyCode.RightArrow))
        {
            Pin.rectTransform.anchoredPosition += Vector2.right * accelDistance;
            gamepad = true;
        }

        if (Input.GetKey(KeyCode.DownArrow))
        {
            Pin.rectTransform.anchoredPosition += Vector2.down * accelDistance;
            gamepad = true;
        }

        if (Input.GetKey(KeyCode.LeftArrow))
        {
            Pin.rectTransform.anchoredPosition += Vector2.left * accelDistance;
            gamepad = true;
        }

        // pressTime grows only after the move, so the first frame of a press moves the pin by
        // zero; releasing all arrows resets the acceleration.
        if (gamepad)
        {
            pressTime += Time.deltaTime;
        }
        else
        {
            pressTime = 0.0f;
        }

        // The count check stops further answers once everyone has answered.
        // CalculatePositionManually refreshes the stored map position from the key-moved pin,
        // because otherwise only pointer events update it.
        if ((Input.GetKeyUp(KeyCode.Return) || Input.GetKeyUp(KeyCode.Joystick1Button0)) && _answers.Count < GameReferrer.players.Count)
        {
            map.CalculatePositionManually();
            NextPlayer();
        }

        //Recalculate Destination position if window size changed
        if (lastWidth != Screen.width)
        {
            // Y is flipped against the map height and raised by half the marker height. The pin is
            // re-centred in the same step, so a width change also resets a pin that has not been
            // confirmed.
            Destination.rectTransform.anchoredPosition = new Vector3(map.ConvertX(_locationData.X), Map.rectTransform.rect.height - map.ConvertY(_locationData.Y) + Destination.rectTransform.rect.height / 2, 0.0f);
            Pin.rectTransform.anchoredPosition = new Vector3(Screen.width / 2, Screen.height / 2, 0.0f);
            lastWidth = Screen.width;
        }

    }

    public void ShowDialog()
    {
        Dialog.SetActive(true);
    }

    public void StartScoreScreen()
    {
        // Does nothing until every player has answered.
        if (_answers.Count == GameReferrer.players.Count)
        {
            SceneManager.LoadScene("Score");
        }
    }

    private void AlignQuestionToLeft()
    {
        Question.alignment = TextAnchor.MiddleLeft;
        // Puts the avatar at the top-left corner, 100 units in, beside the left-aligned question.
        Avatar.rectTransform.anchoredPosition = new Vector2(100, 0);
        Avatar.rectTransform.anchorMax = new Vector2(0, 1);
        Avatar.rectTransform.anchorMin = new Vector2(0, 1);
    }

    public void NextPlayer()
    {
        //play sound
        ClickAudio.Play();

        // Recorded for the player whose turn it is, so this must happen before
        // GameReferrer.NextPlayer moves the index below.
        _answers.Add(new PinAnswer(GameReferrer.CurrentPlayerIndex, map.GetPosX(), map.GetPosY(), Destination, Pin));

        // Stays hidden until the next pin placement; MapScript shows it again from StorePosition
        // while Pin is active.
        NextPlayerButton.SetActive(false);
        if (_answers.Count == GameReferrer.players.Count)
        {
            //Make borders visible
            if (GameReferrer.CurrentQuestionType == GameReferrer.Categories.MAP_EUROPE)
            {
                // Only the three earth categories have a border sprite; the other map keeps its
                // sprite.
                Map.sprite = Resources.Load<Sprite>("europe_borders");
            }
            else if (GameReferrer.CurrentQuestionType == GameReferrer.Categories.MAP_ASIA)
            {
                Map.sprite = Resources.Load<Sprite>("asia_borders");
            }
            else if (GameReferrer.CurrentQuestionType == GameReferrer.Categories.MAP_AMERICA)
            {
                Map.sprite = Resources.Load<Sprite>("usa_borders");
            }

            Destination.gameObject.SetActive(true);
            // Tied players share the minimum, so each of them gets the star icon and a star point.
            float best = _answers.Min(i => i.Distance);

            // Rows are appended in ascending distance, so the result list reads closest first.
            foreach (var item in _answers.OrderBy(p => p.Distance))
            {
                Image newPin = Instantiate(Pin, map.gameObject.transform);
                float width = newPin.rectTransform.rect.width;
                // Stored original-image coordinates are scaled back to the current map size and
                // shifted by half a pin width.
                newPin.rectTransform.anchoredPosition = new Vector3(map.ConvertX(item.X) + width / 2, map.ConvertY(item.Y) + width / 2, 0.0f);
                newPin.sprite = Resources.Load<Sprite>(GameReferrer.players[item.PlayerId].pinResourceName);

                // Show Players in Result with stars (if player best)
                GameObject row = Instantiate(PlayerRow);
                row.transform.SetParent(ResultRows.transform, false);
                // Depends on the row's Images coming in order: avatar first, star second.
                row.GetComponentsInChildren<Image>()[0].sprite = Resources.Load<Sprite>(GameReferrer.players[item.PlayerId].resourceName);
                row.GetComponentsInChildren<Image>()[1].gameObject.SetActive(best == item.Distance);
                if (Localizer.UseMiles())
                {
                    // Distance × GetScale gives original-image pixels, then × multiplier and the
                    // km-to-mile factor; 100 units at scale 2 on Europe gives (int)621.2 = 621 km,
                    // or (int)385.996 = 385 mi.
                    row.GetComponentInChildren<Text>().text = ((int)(item.Distance * distanceMultiplicator * map.GetScale() * 0.621371f)).ToString() + "mi";
                }
                else
                {
                    row.GetComponentInChildren<Text>().text = ((int)(item.Distance * distanceMultiplicator * map.GetScale())).ToString() + "km";
                }

                if (best == item.Distance)
                {
                    AddStars(item.PlayerId);

                }
            }

            Avatar.gameObject.SetActive(false);
            Question.gameObject.SetActive(false);
            Pin.gameObject.SetActive(false);

            StartCoroutine(FadeText());
            ContinueButton.SetActive(true);
            // Selecting the button lets keyboard or gamepad navigation press it without a pointer.
            EventSystem.current.SetSelectedGameObject(ContinueButton);
        }
        else
        {
            GameReferrer.NextPlayer();
            // From here on, the avatar, pin sprite and centred pin follow the player index as
            // GameReferrer.NextPlayer left it.
            SetPlayerAvatar();
            Pin.rectTransform.anchoredPosition = new Vector3(Screen.width / 2, Screen.height / 2, 0.0f);
            Pin.sprite = Resources.Load<Sprite>(GameReferrer.players[GameReferrer.CurrentPlayerIndex].pinResourceName);

        }
    }

    private void AddStars(int winnerId)
    {
        // Only the player whose list index equals winnerId gains a star, and each call appends
        // winnerId once, so tied winners each add their own entry.
        for (int i = 0; i < GameReferrer.players.Count; i++)
        {
            Data.Player player = GameReferrer.players[i];
            if (i == winnerId)
            {
                player.stars++;
                GameReferrer.WinnnerIds.Add(winnerId);
            }
        }
    }

    private void SetPlayerAvatar()
    {

        Avatar.sprite = Resources.Load<Sprite>(GameReferrer.players[GameReferrer.CurrentPlayerIndex].resourceName);

    }

    /// <summary>
    /// Runs until the coroutine is stopped or its object destroyed: it waits 2 s, fades the black
    /// text in, holds 1.5 s, fades it out and repeats.
    /// </summary>
    private IEnumerator FadeText()
    {
        ContinueText.gameObject.SetActive(true);
        ContinueText.color = new Color(0, 0, 0, 0);

        while (true)
        {
            yield return new WaitForSeconds(2f);
            // Alpha moves by twice the frame time, so each fade takes about half a second; the
            // colour is set exactly afterwards because the loop can stop short of the end value.
            for (float i = 0f; i <= 1f; i += Time.deltaTime * 2f)
            {
                ContinueText.color = new Color(0, 0, 0, i);
                yield return null;
            }
            ContinueText.color = new Color(0, 0, 0, 1);
            yield return new WaitForSeconds(1.5f);
            for (float i = 1f; i >= 0f; i -= Time.deltaTime * 2f)
            {
                ContinueText.color = new Color(0, 0, 0, i);
                yield return null;
            }
            ContinueText.color = new Color(0, 0, 0, 0);
        }
    }
}
