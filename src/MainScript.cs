/*
 * Runs one screen of a tree-hopping game: the player holds a touch or mouse press to grow a pole,
 * then releases it so it falls across the gap. If the pole's tip lands inside the next tree's
 * bounds, the monkey walks across. Start picks a background and its matching tree prefab, sets up
 * ads and the character animation, and seeds the first tree. FixedUpdate drives each physics tick:
 * it spawns and culls trees, eases the camera toward camXPos, runs the countdown, and during play
 * calls playerUpdate and touchUpdate. A miss or timeout starts Shake, which sets isOVER and lets
 * gravity drop the monkey until the game-over canvas appears; the static isStart, bgNo and counter
 * keep their values across scene reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

public class MainScript : MonoBehaviour
{

    public GameObject perfect, help;
    public GameObject[] bgs, trees,monkeyFace;
    public Sprite musicOn, musicOff;
    public Image  musicImg;
    public GameObject monkeys;

    /// <summary>
    /// X scale given to the next spawned tree; the first tree gets 8, and addTree rerolls it after
    /// each spawn.
    /// </summary>
    float prevsTreeScale = 8f;
    /// <summary>
    /// Target x the camera eases toward every tick; after a crossing it becomes the target tree's x
    /// plus 2.42.
    /// </summary>
    float camXPos;
    /// <summary>
    /// treeList and bananaL are parallel: index i of both belongs to the same tree, and they are
    /// added and removed together. Index 0 is the tree the monkey stands on and index 1 is the
    /// target.
    /// </summary>
    private List<GameObject> treeList = new List<GameObject>();
    private List<BananaDTO> bananaL = new List<BananaDTO>();
    /// <summary>
    /// X at which the next tree spawns; it grows by 3 to 5 units per tree.
    /// </summary>
    float treePos;
    private int playerIndex;
    public GameObject cam, mainScreen;
    private GoogleMobileAdBanner bannerView;
    private GameObject mainTree;
    public GameObject bananaTree, bananaThree, pole, poleSprite;
    public Image poleImage;
    private bool isBananaCollided;

    public GameObject[] popUp;
    public GameObject popUpCanvas, selection;
    /// <summary>
    /// timerCount is the time left in the current turn, and timerCountFix is the full length used
    /// to reset it and to compute the fill ratio. Starting at 11 lets the truncated display read 10
    /// after the first tick.
    /// </summary>
    float timerCount = 11, timerCountFix = 11;
    public GameObject timer;
    public Text timerText1, timerText2;

    //sound...
    public AudioClip banana, over, scoreSound, award, click, bananathree,gorillaDead,chimpDead,orangDead,baboonDead;
    public AudioSource[] monkeySound;
    AudioSource soundSource;

    //score && banana..
    static int counter;
    public int score = 0, bananaScore = 0;
    /// <summary>
    /// Static, so the background index survives a reload; it is rerolled only when
    /// SelectScreen.isSelected is false.
    /// </summary>
    static int bgNo;
    //pole...
    Color co;
    /// <summary>
    /// Pole length from 0 to 1, used both as the pole sprite's y scale and as poleImage's fill
    /// amount.
    /// </summary>
    float scale;

    //bool varibales..
    bool isTouchEnd,
        isRotated, isDown, isOVER, isBanana, isScore;
    Rigidbody2D rigidBody;

    SpriteRenderer layer1, layer2;
    /// <summary>
    /// Number of presses started; it is only logged.
    /// </summary>
    int count = 0;
   
    /// <summary>
    /// Makes the menu refresh the stand animation once each time the UI is shown.
    /// </summary>
    private bool isOnce;
    /// <summary>
    /// Animation clip prefixes; states are formed by appending Stand, Walk or Dead.
    /// </summary>
    private string[] animName = new string[] {
        "Monkey", "Orangutan", "Gorilla", "Baboon",
        "MonkeyChef", "OrangutanChef", "GorillaChef", "BaboonChef",
        "MonkeyRed", "OrangutanRed", "GorillaRed", "BaboonRed",
        "MonkeyMulti", "OrangutanMulti", "GorillaMulti", "BaboonMulti",
        "MonkeyHelmet", "OrangutanHelmet", "GorillaHelmet", "BaboonHelmet"
    };
    /// <summary>
    /// Child object of the collected banana that FixedUpdate drifts toward the top of the view.
    /// </summary>
    private GameObject bananacollided;
    /// <summary>
    /// Index into popUp of the dialog now shown; canclePopUp, setCharacter and LinkHelpEMAIL hide
    /// that entry.
    /// </summary>
    private int cuurentPopUp;
    /// <summary>
    /// Static call count for showIntrestitialOnFail, which shows an ad on every fourth call.
    /// </summary>
    private static int counterDead=0;

    //public canvas variables...
    public GameObject UI, GameOver, playCanvas;

    public Text playScore, playeBanana, overScore, overBanana, bestScore, bestBanana;

    /// <summary>
    /// Pairs a spawned banana object with its type: 1 is a single worth one point, and 2 is a bunch
    /// worth three.
    /// </summary>
    private class BananaDTO
    {
        public GameObject banana;
        public int type;
    }

    // Use this for initialization
    private static bool isStart = false;
    /// <summary>
    /// On the first launch isStart is false, so the menu UI shows. After RestartGame, isStart is
    /// still true, so SceneChange is called and play resumes at once; Home clears it to return to
    /// the menu.
    /// </summary>
    void Start()
    {
        Debug.Log(count + "  " + counter);
        RequestBanner();
        RequestInterstitial();
        soundSource = GetComponent<AudioSource>();
        if (!isStart)
        {
            UI.SetActive(true);
            GameOver.SetActive(false);
            playCanvas.SetActive(false);
            hideBanner();
            selection.SetActive(false);
        }
        else
        {
            SceneChange();
            GameOver.SetActive(false);
            playCanvas.SetActive(true);
            showBanner();
        }
        playerIndex = Constnt.getPlayer();
        monkeys.SetActive(true);

        if (!SelectScreen.isSelected)
        {
            // Range(0, 1000) with integer bounds gives 0..999, and % 4 maps that to backgrounds
            // 0..3. trees uses the same index, so each background gets its own tree prefab.
            bgNo = UnityEngine.Random.Range(0, 1000);
            bgNo %= 4;
        }
        else
        {
            SelectScreen.isSelected = false;
        }
        bgs[bgNo].SetActive(true);
        //bg layers..
        layer1 = bgs[bgNo].transform.GetChild(1).GetComponent<SpriteRenderer>();
        layer2 = bgs[bgNo].transform.GetChild(2).GetComponent<SpriteRenderer>();
        mainTree = trees[bgNo];


        // playerIndex indexes animName: playerIndex % 4 is the species, and playerIndex / 4 is the
        // outfit row.
        monkeys.transform.GetChild(0).GetComponent<Animator>().Play(animName[playerIndex]+"Stand");
        Debug.Log(animName[playerIndex]);
        monkeyFace[playerIndex % 4].SetActive(true);
        rigidBody = monkeys.GetComponent<Rigidbody2D>();
        // Gravity stays off until Shake turns it on at death.
        rigidBody.gravityScale = 0;
        if (Constnt.getSound() == 0)
        {
            musicImg.sprite = musicOff;
        }
        else
        {
            musicImg.sprite = musicOn;
        }
        // Seeds the first tree at treePos 0; FixedUpdate adds the rest once the play canvas is
        // active.
        addTree();

        // When the three-second timer has been unlocked, turns last 4 seconds, so the countdown
        // shows 3 after the first tick.
        if(Constnt.getThreeTimer() == 1)
        {
            timerCount = 4;
            timerCountFix = 4;
        }

        // co is the tint FixedUpdate applies to every tree each tick, so trees start untinted.
        co = Color.white;
    }

    /// <summary>
    /// Spawns a tree at treePos with the current scale and a banana at the same x. It then moves
    /// treePos on by a random gap and rolls the next tree's scale.
    /// </summary>
    private void addTree()
    {
        GameObject tree = Instantiate(mainTree, new Vector3(treePos, mainTree.transform.position.y, mainTree.transform.position.z), Quaternion.identity);
        tree.transform.localScale = new Vector3(prevsTreeScale, mainTree.transform.localScale.y, mainTree.transform.localScale.z);
        treeList.Add(tree);

        BananaDTO banDTO = new BananaDTO();
        GameObject banana = null;

        // r1 > 7 on a 0..10 roll makes about three in ten bananas the triple kind.
        float r1 = UnityEngine.Random.Range(0f, 10f);
        if (r1 > 7)
        {
            banDTO.type = 2;
            banana = Instantiate(bananaThree, new Vector3(treePos, bananaThree.transform.position.y, bananaThree.transform.position.z), Quaternion.identity);
        }
        else
        {
            banana = Instantiate(bananaTree, new Vector3(treePos, bananaTree.transform.position.y, bananaTree.transform.position.z), Quaternion.identity);
            banDTO.type = 1;
        }
        // The first tree's banana, and every banana spawned before bananas are unlocked, is raised
        // to y 15 out of view. setLevel lowers queued ones at score 10.
        if (treeList.Count < 2 || Constnt.isBanana()==0)
        {
            banana.transform.position = new Vector3(banana.transform.position.x, 15, banana.transform.position.z);
        }
        banDTO.banana = banana;
        bananaL.Add(banDTO);
        float gap = UnityEngine.Random.Range(3f, 5f);
        treePos += gap;

        // After a tree wider than 9, the next is limited to 5..9, so two trees wider than 9 never
        // follow each other.
        if (prevsTreeScale < 9)
        {
            prevsTreeScale = UnityEngine.Random.Range(5f, 13f);
        }
        else
        {
            prevsTreeScale = UnityEngine.Random.Range(5f, 9f);
        }

    }

    private void FixedUpdate()
    {
        // The countdown runs only during play, only once the ten-second timer is unlocked, and
        // only while waiting for a press. Holding, falling, dying or waiting for the camera hides
        // it.
        if (isStart && Constnt.getTenTimer() > 0 && !isTouchEnd && !isDown && !isOVER && !isRotated)
        {
            if (timerCount > 0)
            {
                if (!timer.activeSelf)
                {
                    timer.SetActive(true);
                }
                timerCount -= Time.deltaTime;
                // timerText1 shows two-digit values and timerText2 single digits, so each can be
                // laid out for its width.
                if (timerCount >= 10)
                {
                    timerText2.enabled = false;
                    timerText1.enabled = true;
                    timerText1.text = ((int)timerCount).ToString();
                }
                else
                {
                    timerText1.enabled = false;
                    timerText2.enabled = true;
                    timerText2.text = ((int)timerCount).ToString();
                }
                // Fill ratio of time left; for example, 5.5 of 11 seconds gives 0.5.
                timer.transform.GetChild(0).GetComponent<Image>().fillAmount = timerCount / timerCountFix;
            }
            else
            {
                // Strips outfit suffixes so the death clip is looked up by species; for example,
                // GorillaRed plays GorillaDead.
                string temp = animName[playerIndex].Replace("Chef", string.Empty).Replace("Red", string.Empty).Replace("Chef", string.Empty).Replace("Multi", string.Empty);
                monkeys.transform.GetChild(0).GetComponent<Animator>().Play(temp + "Dead");
                // Shake sets isOVER before its first yield, so this branch stops on the next tick.
                StartCoroutine(Shake());
            }
        }
        else if (timer.activeSelf)
        {
            timer.SetActive(false);
        }

        // Each time the menu UI appears, reloads the saved character and plays its stand clip
        // once.
        if (UI.activeSelf && !isOnce && !isOVER)
        {
            playerIndex = Constnt.getPlayer();
            monkeys.transform.GetChild(0).GetComponent<Animator>().Play(animName[playerIndex] + "Stand");
            Debug.Log("here" + playerIndex);
            isOnce = true;
        }
        if (!UI.activeSelf)
        {
            isOnce = false;
        }

        if (isBananaCollided)
        {
            // Lerp with deltaTime * 5 closes about a tenth of the remaining distance per 0.02 s
            // tick, moving the banana toward a point 3 units right of the camera at y 4.5.
            bananacollided.transform.position = Vector3.Lerp(bananacollided.transform.position, new Vector3(cam.transform.position.x + 3, 4.5f, bananacollided.transform.position.z), Time.deltaTime * 5);
        }

        // Keeps four trees queued ahead during play.
        if (treeList.Count < 4 && playCanvas.activeSelf)
        {
            addTree();
        }
        // Only the first two trees and their bananas are visible; later ones stay hidden until
        // culling moves them to index 0 or 1.
        for (int i = 0; i < treeList.Count; i++)
        {
            treeList[i].transform.GetChild(0).GetComponent<SpriteRenderer>().color = co;
            if (i < 2)
            {
                treeList[i].SetActive(true);
                bananaL[i].banana.SetActive(true);
            }
            else
            {
                treeList[i].SetActive(false);
                bananaL[i].banana.SetActive(false);
            }
            // A tree more than 3.4 units left of the camera is destroyed along with the banana at
            // the same index, which keeps the two lists aligned.
            if (treeList[i].transform.position.x < cam.transform.position.x - 3.4f)
            {
                Destroy(treeList[i]);
                treeList.RemoveAt(i);
                Destroy(bananaL[i].banana);
                bananaL.RemoveAt(i);
            }
        }
        // The camera moves faster while its target is below 3, which is the opening pan to 2.42.
        int camSpeed = 10;
        if (camXPos < 3)
        {
            camSpeed = 15;
        }
        cam.transform.position = Vector3.Lerp(cam.transform.position, new Vector3(camXPos, cam.transform.position.y, cam.transform.position.z), Time.deltaTime * camSpeed);

        if (playCanvas.activeSelf)
        {
            // Play input starts only once the camera has panned past 2.4, so a press during the
            // opening pan does nothing.
            if (cam.transform.position.x > 2.4f && !isStart)
            {
                isStart = true;
            }
        }

        // Once the camera is within 0.2 of its target, presses are accepted again.
        if (cam.transform.position.x > camXPos - 0.2f)
        {
            isTouchEnd = false;
        }

        // While dying, scores are passed to Constnt each tick and the pole is shrunk to nothing.
        if (isOVER)
        {
            Constnt.setBanana(bananaScore);
            Constnt.setScore(score);
            scale = 0;
            // Fires once, when the falling monkey passes y -10. Time is paused, the play UI and
            // banner are hidden, and the game-over canvas is shown.
            if (monkeys.transform.position.y < -10 && !GameOver.activeSelf)
            {
                showIntrestitial();
                Time.timeScale = 0;
                UI.SetActive(false);
                playCanvas.SetActive(false);
                hideBanner();
                GameOver.SetActive(true);

            }
            overScore.text = score.ToString();
            bestScore.text = "Best: " + Constnt.getScore();
            overBanana.text = bananaScore.ToString();
            bestBanana.text = "Best: " + Constnt.getBanana();

            poleSprite.transform.localScale = new Vector3(poleSprite.transform.localScale.x, scale, poleSprite.transform.localScale.z);
        }

        // playerUpdate runs before touchUpdate, so a turn's fall and walk resolve before new input
        // is read in the same tick.
        if (isStart && playCanvas.activeSelf)
        {
            playerUpdate();
            touchUpdate();
            showBanner();

        }
        else
        {

            hideBanner();
        }

        // The monkey is hidden while the selection screen is open. When it closes, the monkey is
        // re-enabled with the chosen character's stand clip.
        if (selection.activeSelf)
        {
            monkeys.transform.GetChild(0).GetComponent<Animator>().Stop();
            monkeys.SetActive(false);
        }
        else if (!monkeys.activeSelf)
        {
            monkeys.SetActive(true);
            string tempAnim = animName[playerIndex] + "Stand"; 
            Debug.Log(tempAnim);
            monkeys.transform.GetChild(0).GetComponent<Animator>().Play(tempAnim);
        }
    }

    private void touchUpdate()
    {
        // A new press is taken only when the camera has settled and no pole is falling.
        if (!isTouchEnd && !isRotated)
        {
            if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
            {
                // Resets the pole upright at the monkey; scale is 0 after the previous turn, so
                // the pole starts empty.
                pole.transform.position = new Vector3(monkeys.transform.position.x, pole.transform.position.y, pole.transform.position.z);
                pole.transform.eulerAngles = Vector3.zero;
                poleSprite.transform.localScale = new Vector3(poleSprite.transform.localScale.x, scale, poleSprite.transform.localScale.z);
                poleImage.fillAmount = scale;
                isDown = true;
                count++;
                // Each press restarts the countdown to its full length.
                timerCount = timerCountFix;
                isBananaCollided = false;
                isScore = false;
                isBanana = false;
            }
        }
        if (isDown)
        {
            if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
            {
                // Releasing starts the fall in playerUpdate; isTouchEnd blocks further presses
                // until the camera catches up after the turn.
                isTouchEnd = true;
                isRotated = true;
                scale = 0;
                isDown = false;
                if (Constnt.getSound() == 1)
                {
                    soundSource.PlayOneShot(over);
                }

            }
        }
        if (isDown && !isTouchEnd)
        {
            if ((Input.touchCount > 0 && (Input.GetTouch(0).phase == TouchPhase.Stationary || Input.GetTouch(0).phase == TouchPhase.Moved)) || Input.GetMouseButton(0))
            {
                // Grows 0.015 per tick; from 0, 67 steps pass 1, and the next tick clamps scale to
                // exactly 1.
                if (scale < 1)
                {
                    scale += 0.015f;
                }
                else
                {
                    scale = 1;
                }
                isBananaCollided = false;
                // Places the pole base at the monkey's x plus 80% of the current tree's
                // half-width, near that tree's right edge.
                pole.transform.position = new Vector3(monkeys.transform.position.x + (treeList[0].GetComponent<SpriteRenderer>().bounds.extents.x * 0.8f), pole.transform.position.y, pole.transform.position.z);
                poleSprite.transform.localScale = new Vector3(poleSprite.transform.localScale.x, scale, poleSprite.transform.localScale.z);
                poleImage.fillAmount = scale;
            }
        }

    }

    private void playerUpdate()
    {
        // Floats the Perfect or Amazing label toward posPerfect. posPerfect starts far below and
        // becomes 10 after a banana, so the label rises.
        perfect.transform.position = Vector3.Lerp(perfect.transform.position, new Vector3(perfect.transform.position.x, posPerfect, perfect.transform.position.z), Time.deltaTime * 0.7f);


        if (isRotated)
        {
            scale = 0;
            // Euler angles are read back in 0..360, so after the first step z wraps to just under
            // 360 and keeps falling toward -270. The first reading at or below 270 means the pole
            // has rotated a quarter turn clockwise and lies flat.
            pole.transform.eulerAngles = Vector3.Lerp(pole.transform.eulerAngles, Vector3.back * 270, Time.deltaTime);
            if (pole.transform.eulerAngles.z <= 270)
            {
                pole.transform.eulerAngles = new Vector3(0, 0, 270);
                // Right edge of the laid pole, i.e. the tip whose x decides both the banana and
                // the landing.
                float xExtent = poleSprite.GetComponent<SpriteRenderer>().bounds.extents.x + poleSprite.GetComponent<SpriteRenderer>().bounds.center.x;

                // bananaL[1] is the banana on the target tree; the pole tip inside its bounds
                // collects it.
                Bounds bananaBounds = bananaL[1].banana.GetComponent<SpriteRenderer>().bounds;
                if (bananaBounds.Contains(new Vector3(xExtent, pole.transform.position.y, 0)))
                {
                    isBananaCollided = true;
                    if (!isBanana)
                    {
                        // A single banana adds one point and shows Perfect; a bunch adds three and
                        // shows Amazing.
                        if (bananaL[1].type == 1)
                        {
                            if (Constnt.getSound() != 0)
                            {
                                soundSource.PlayOneShot(banana);
                            }
                            bananaScore++;
                            perfect.GetComponent<Text>().text = "Perfect";

                        }
                        else
                        {
                            if (Constnt.getSound() != 0)
                            {
                                soundSource.PlayOneShot(bananathree);
                            }
                            bananaScore += 3;
                            perfect.GetComponent<Text>().text = "Amazing";
                        }
                        Color cTemp = perfect.GetComponent<Text>().color;
                        cTemp.a = 1;
                        perfect.GetComponent<Text>().color = cTemp;

                        perfect.transform.position = new Vector3(treeList[1].GetComponent<SpriteRenderer>().transform.position.x, treeList[1].GetComponent<SpriteRenderer>().transform.position.y - 1, perfect.transform.position.z);
                        isBanana = true;
                    }
                    // Runs every tick while the tip is on the banana, so the label keeps fading
                    // and rising while the monkey walks.
                    posPerfect = 10;
                    Color c = perfect.GetComponent<Text>().color;
                    c.a = Mathf.Lerp(perfect.GetComponent<Text>().color.a, 0, Time.deltaTime * 1.2f);
                    perfect.GetComponent<Text>().color = c;
                    playeBanana.text = bananaScore.ToString();
                    bananacollided = bananaL[1].banana.transform.GetChild(0).gameObject;
                }
                else
                {
                    // A missed banana is lifted to y 20, out of view.
                    bananaL[1].banana.transform.position = new Vector3(bananaL[1].banana.transform.position.x, 20, 0);
                }
                // The turn succeeds only if the pole tip lies within the target tree's bounds.
                Bounds treeBounds = treeList[1].GetComponent<SpriteRenderer>().bounds;
                if (treeBounds.Contains(new Vector3(xExtent, pole.transform.position.y, 0)))
                {
                    if (!isScore)
                    {
                        score++;
                        // Every seventh point recolours both background layers. co keeps the last
                        // colour, which FixedUpdate then applies to all trees.
                        if (score % 7 == 0)
                        {
                            co = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
                            layer2.color = co;
                            co = new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f));
                            layer1.color = co;
                           
                        }
                        isScore = true;
                        // setLevel is reached once per point, just after the banana check of the
                        // same tick, so bananaScore is already updated.
                        setLevel();
                    }
                    playScore.text = score.ToString();
                    monkeys.transform.GetChild(0).GetComponent<Animator>().Play(animName[playerIndex] + "Walk");
                    // The monkey walks 0.07 units per tick until it passes the target tree's x.
                    // Then the turn ends and the camera target moves 2.42 past that tree.
                    monkeys.transform.Translate(new Vector3(0.07f, 0, 0));
                    if (monkeys.transform.position.x > treeList[1].transform.position.x)
                    {
                        isRotated = false;
                        isTouchEnd = true;
                        monkeys.transform.GetChild(0).GetComponent<Animator>().Play(animName[playerIndex] + "Stand");
                        camXPos = treeList[1].transform.position.x + 2.42f;
                    }
                }
                else
                {
                    if (!isOVER)
                        monkeys.transform.GetChild(0).GetComponent<Animator>().Play(animName[playerIndex] + "Walk");
                    // On a miss, the monkey walks to the pole tip and then dies.
                    monkeys.transform.Translate(new Vector3(0.07f, 0, 0));
                    if (monkeys.transform.position.x > xExtent)
                    {

                        string temp = animName[playerIndex].Replace("Chef", string.Empty).Replace("Red", string.Empty).Replace("Chef", string.Empty).Replace("Multi", string.Empty);
                        monkeys.transform.GetChild(0).GetComponent<Animator>().Play(temp + "Dead");
                        StartCoroutine(Shake());
                    }
                }
            }
        }
    }
    /// <summary>
    /// Score milestones unlock one feature each, checked through Constnt so each unlock happens
    /// once. When one fires, time is paused and the matching popUp entry is shown until a button
    /// closes it.
    /// </summary>
    public void setLevel()
    {
        switch (score)
        {
            case 10:
                if(Constnt.isBanana()==0)
                {
                    if (Constnt.getSound() != 0)
                    {
                        soundSource.PlayOneShot(award);
                    }
                    Time.timeScale = 0;
                    popUpCanvas.SetActive(true);
                    cuurentPopUp = 0;
                    popUp[0].SetActive(true);
                    Constnt.setBananaVisibie();
                    // At score 10, queued bananas past index 1, which were raised to y 15, are
                    // lowered into view at y -3.503.
                    for (int i = 0; i < bananaL.Count;i++)
                    {
                        if (i > 1)
                        {
                            bananaL[i].banana.transform.position = new Vector3(bananaL[i].banana.transform.position.x,-3.503f,bananaL[i].banana.transform.position.z);
                        }
                    }
                }
                break;

            case 50:
                if (Constnt.getTenTimer() == 0)
                {
                    if (Constnt.getSound() != 0)
                    {
                        soundSource.PlayOneShot(award);
                    }
                    Time.timeScale = 0;
                    popUpCanvas.SetActive(true);
                    cuurentPopUp = 1;
                    // Unlocking the ten-second timer resets the countdown to 11 so it takes effect
                    // on the next turn.
                    timerCount = 11;
                    timerCountFix = 11;
                    timer.SetActive(true);
                    popUp[1].SetActive(true);
                    Constnt.setTenVisibie();
                }
                break;
            case 75:
                if (Constnt.getHat(0) == 0)
                {
                    if (Constnt.getSound() != 0)
                    {
                        soundSource.PlayOneShot(award);
                    }
                    Time.timeScale = 0;
                    popUpCanvas.SetActive(true);
                    cuurentPopUp = 2;
                    popUp[2].SetActive(true);
                    Constnt.setHat(0);
                }
                break;
            case 100:
                if (Constnt.getThreeTimer() == 0)
                {
                    if (Constnt.getSound() != 0)
                    {
                        soundSource.PlayOneShot(award);
                    }
                    Time.timeScale = 0;
                    popUpCanvas.SetActive(true);
                    cuurentPopUp = 3;
                    // The three-second timer shortens turns to 4, which shows 3 after the first
                    // tick.
                    timerCount = 4;
                    timerCountFix = 4;
                    popUp[3].SetActive(true);
                    Constnt.setThreeVisibie();
                }
                break;
            case 150:
                if (Constnt.getHat(1) == 0)
                {
                    if (Constnt.getSound() != 0)
                    {
                        soundSource.PlayOneShot(award);
                    }
                    Time.timeScale = 0;
                    popUpCanvas.SetActive(true);
                    cuurentPopUp = 4;
                    popUp[4].SetActive(true);
                    Constnt.setHat(1);
                }
                break;
            case 200:
                if (Constnt.getHat(2) == 0)
                {
                    if (Constnt.getSound() != 0)
                    {
                        soundSource.PlayOneShot(award);
                    }
                    Time.timeScale = 0;
                    popUpCanvas.SetActive(true);
                    cuurentPopUp = 5;
                    popUp[5].SetActive(true);
                    Constnt.setHat(2);
                }
                break;
            case 250:
                if (Constnt.getHat(3) == 0)
                {
                    if (Constnt.getSound() != 0)
                    {
                        soundSource.PlayOneShot(award);
                    }
                    Time.timeScale = 0;
                    popUpCanvas.SetActive(true);
                    cuurentPopUp = 6;
                    popUp[6].SetActive(true);
                    Constnt.setHat(3);
                }
                break;
        }

        switch (bananaScore)
        {
            // Each banana threshold spans four values because one triple can skip over it; for
            // example, 49 plus 3 gives 52, which is still caught.
            case 50: case 51: case 52: case 53:
                if (Constnt.getMonkey(1) == 0)
                {
                    if (Constnt.getSound() != 0)
                    {
                        soundSource.PlayOneShot(award);
                    }
                    Time.timeScale = 0;
                    popUpCanvas.SetActive(true);
                    cuurentPopUp = 7;
                    popUp[7].SetActive(true);
                    Constnt.setMonkey(1);
                }
                break;
            case 150: case 151: case 152: case 153:
                if (Constnt.getMonkey(2) == 0)
                {
                    if (Constnt.getSound() != 0)
                    {
                        soundSource.PlayOneShot(award);
                    }
                    Time.timeScale = 0;
                    popUpCanvas.SetActive(true);
                    cuurentPopUp = 8;
                    popUp[8].SetActive(true);
                    Constnt.setMonkey(2);
                }
                break;
            case 200:
            case 201:
            case 202:
            case 203:
                if (Constnt.getMonkey(3) == 0)
                {
                    if (Constnt.getSound() != 0)
                    {
                        soundSource.PlayOneShot(award);
                    }
                    Time.timeScale = 0;
                    popUpCanvas.SetActive(true);
                    cuurentPopUp = 9;
                    popUp[9].SetActive(true);
                    Constnt.setMonkey(3);
                }
                break;
            case 250:
            case 251:
            case 252:
            case 253:
                    if (Constnt.getSound() != 0)
                    {
                        soundSource.PlayOneShot(award);
                    }
                    Time.timeScale = 0;
                    popUpCanvas.SetActive(true);
                    cuurentPopUp = 10;
                    popUp[10].SetActive(true);
                break;
        }
    }
    /// <summary>
    /// Closes the current unlock dialog and resumes time that setLevel paused.
    /// </summary>
    public void canclePopUp()
    {
        if (Constnt.getSound() == 1)
        {
            soundSource.PlayOneShot(click);
        }
        popUp[cuurentPopUp].SetActive(false);
        popUpCanvas.SetActive(false);
        Time.timeScale = 1;
    }

	/// <summary>
	/// Y target for the Perfect label; it starts far below the view and is set to 10 after a
	/// banana.
	/// </summary>
	float posPerfect = -52.8f;
    float duration = 0.5f; // time duration for shake effect
    float magnitude = 0.3f; // magnitude of shake effect

    public void monkeyDeadSound()
    {
        // The species, 0..3, chooses the death clip.
        switch (Constnt.getPlayer() % 4)
        {
            case 0:
                soundSource.PlayOneShot(chimpDead);
                break;
            case 1:
                soundSource.PlayOneShot(orangDead);
                break;
            case 2:
                soundSource.PlayOneShot(gorillaDead);
                break;
            case 3:
                soundSource.PlayOneShot(baboonDead);
                break;
        }
        
    }

    /// <summary>
    /// The first call marks the game over and turns on gravity so the monkey falls. It then jitters
    /// the main camera for duration seconds by random offsets up to magnitude, and finally restores
    /// the original position.
    /// </summary>
    IEnumerator Shake()
    {
        if (!isOVER)
        {
            if (Constnt.getSound() != 0)
            {
                monkeyDeadSound();
            }
            Handheld.Vibrate();
            isOVER = true;
            rigidBody.gravityScale = 2;
            Vector3 originalCamPos = Camera.main.transform.position;

            float elapsed = 0.0f;

            while (elapsed < duration)
            {
                elapsed += Time.deltaTime;

                Camera.main.transform.position = originalCamPos + UnityEngine.Random.insideUnitSphere * magnitude;
                yield return null;
            }
            Camera.main.transform.position = originalCamPos;
        }
    }
    //*********************************************
    //Buttons functions..
    //**********************************************
    public void SceneChange()
    {
        if (Constnt.getSound() == 1)
        {
            soundSource.PlayOneShot(click);
        }
        // 2.42 matches the offset used after each crossing; once the camera passes 2.4,
        // FixedUpdate sets isStart.
        camXPos = 2.42f;
        Time.timeScale = 1;
        mainScreen.SetActive(false);
        playCanvas.SetActive(true);
        showBanner();

    }
    public void RestartGame()
    {
        // Clears the lists and reloads scene 0. isStart stays true, so the new Start goes straight
        // to play.
        Time.timeScale = 1;
        treeList.Clear();
        bananaL.Clear();
        SceneManager.UnloadScene(0);
        SceneManager.LoadSceneAsync(0);

    }

    public void Home()
    {
        if (Constnt.getSound() == 1)
        {
            soundSource.PlayOneShot(click);
        }
        Time.timeScale = 1;
        treeList.Clear();
        bananaL.Clear();
        // Clearing isStart makes the reloaded scene's Start show the menu instead of play.
        isStart = false;
        camXPos = 0;
        cam.transform.position = Vector3.Lerp(cam.transform.position, new Vector3(camXPos, cam.transform.position.y, cam.transform.position.z), Time.deltaTime * 15);
        SceneManager.UnloadScene(0);
        SceneManager.LoadSceneAsync(0);

    }
    //On music button
    public void onSOund()
    {
        if (Constnt.getSound() == 1)
        {
            soundSource.PlayOneShot(click);
        }
        // Constnt.setSound receives the button image and both sprites so it can swap the icon when
        // the setting changes.
        Constnt.setSound(musicImg, musicOn, musicOff);
    }

    //selection screen
    public void selectScreen()
    {
        if (Constnt.getSound() == 1)
        {
            soundSource.PlayOneShot(click);
        }
        mainScreen.SetActive(false);
        selection.SetActive(true);
    }

    //Help screen
    public void helpScreen()
    {
        if (Constnt.getSound() == 1)
        {
            soundSource.PlayOneShot(click);
        }
        help.SetActive(true);
    }

    public void setCharacter(int i)
    {
        if (Constnt.getSound() == 1)
        {
            soundSource.PlayOneShot(click);
        }
        // Values 4 and above choose an outfit row, (i % 4) + 1, for the current species. For
        // example, with player 2 and i=5, playerIndex = 2 + 4*2 = 10 ("GorillaRed"). Values 0..3
        // pick a plain species.
        if (i > 3)
        {
            i %= 4;
            // Keeps the saved species and adds the outfit row; rows 1..4 are the outfit names in
            // animName.
            playerIndex = Constnt.getPlayer() % 4 + (4 * (i + 1));
        }
        else
        {
            playerIndex = i;
        }
        // Saves the choice, then shows only the chosen species' face.
        Constnt.setPlayer(playerIndex);
        for (int j = 0; j < 4; j++)
        {
            monkeyFace[j].SetActive(false);
        }
        monkeyFace[playerIndex % 4].SetActive(true);
        monkeys.transform.GetChild(0).GetComponent<Animator>().Play(animName[playerIndex]+"Stand");
        popUp[cuurentPopUp].SetActive(false);
        popUpCanvas.SetActive(false);
        Time.timeScale = 1;
    }

	
	public void LinkHelpEMAIL() {

        if (Constnt.getSound() == 1)
        {
            soundSource.PlayOneShot(click);
        }
		// EscapeDataString percent-encodes the subject, for example spaces as %20, so it is valid
		// in the mailto query.
		string subject = System.Uri.EscapeDataString("Question on monkey game");
		string emailAdd = "support@game-help.example";
		string url = "mailto:" + emailAdd + "?subject=" + subject;
        Application.OpenURL(url);
        popUp[cuurentPopUp].SetActive(false);
        popUpCanvas.SetActive(false);
        Time.timeScale = 1;
   }


    
    public void showBanner()
    {
        // Shows the banner only when ads are enabled, the banner exists and has loaded, and it is
        // not already shown; FixedUpdate calls this every play tick.
        if (Constnt.getNoAD() == 0)
        {
            if (bannerView != null)
            {
                if (bannerView.IsLoaded)
                {
                    if (!bannerView.IsOnScreen)
                    {
                        bannerView.Show();
                    }
                }
            }
        }
    }

    public void hideBanner()
    {
        // Hides only a banner that is on screen; it is called every tick outside play.
        if (bannerView != null)
        {
            if (bannerView.IsOnScreen)
            {
                bannerView.Hide();
            }
        }
    }
    //*****************ADS*******************
  
    private void RequestBanner()
    {
        Debug.LogError("Request banner");
        // Initialises the ad plugin before creating the banner that showBanner and hideBanner use.
        GoogleMobileAd.Init();      
        bannerView = GoogleMobileAd.CreateAdBanner();
    }


    public void RequestInterstitial()
    {

        GoogleMobileAd.LoadInterstitialAd();
        // Removing the handler before adding it leaves one subscription, even though
        // HandleInterstitialClosed calls this method again.
        GoogleMobileAd.OnInterstitialClosed-=HandleInterstitialClosed;
        GoogleMobileAd.OnInterstitialClosed+=HandleInterstitialClosed;
    }


    public void HandleInterstitialClosed()
    {
        // Loads a fresh interstitial after one closes, so the next game-over has one ready.
        RequestInterstitial();
    
    }


    public void showIntrestitial()
    {
        if (Constnt.getNoAD() == 0)
        {
            // counter rises on each game-over even when no ad is ready. The ad shows on the first
            // ready game-over at or past the threshold, then the count resets and a new threshold
            // of 5..7 is drawn, since Range(5, 8) excludes 8.
            counter++;
            if (GoogleMobileAd.IsInterstitialReady)
            {
                if (counter >= Constnt.getAdNO())
                {
                    GoogleMobileAd.ShowInterstitialAd();
                    counter = 0;
                    Constnt.setAdNo(UnityEngine.Random.Range(5, 8));
                }
            }
        }
    }
    public void showIntrestitialOnFail()
    {
        if (Constnt.getNoAD() == 0)
        {
            counterDead++;
            // Every fourth call shows an ad if one is ready; both counters reset so the two paths
            // don't show ads back to back.
            if (counterDead >= 4)
            {
                if (GoogleMobileAd.IsInterstitialReady)
                {
                    counter = 0;
                    counterDead = 0;
                    GoogleMobileAd.ShowInterstitialAd();

                }
            }
        }
    }
}
