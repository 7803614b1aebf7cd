/*
 * Plays the intro before a mission run. Start spawns the current player's model under roleRoot in
 * its run animation, hides the main camera and registers this object with the mission's InGame.
 * Half a second later Update starts revealing the flames array, one every gap seconds, and keeps
 * the UI_FinishAnim button shown and wired to skip. The run begins once, either when roleRoot
 * passes z = 0 or when the button is pressed. GoToInGame then restores the main camera, starts
 * InGame and deactivates the whole root hierarchy.
 */
using UnityEngine;
using System.Collections;

public class FlameAppear : MonoBehaviour {

    public GameObject[] flames = new GameObject[0];
    public float gap = 1f;
    float period;
    /// <summary>
    /// GoToInGame clears this flag, so the z check in Update can start the game only once.
    /// </summary>
    bool waitingForStart = true;
    public bool isActive;
    int count;
    public bool loadLevel;
    public GameObject cameraMain;
	public GameObject localCamera;
    public InGame inGame;
    public PlayerExtend playerPet;
    public Transform roleRoot;
    UI_FinishAnim gotoInGame;
    // Use this for initialization
    void Start() {
        ActorInfo roleType = Account.instance.getCurrentPlayer();

            GameObject role;

        GameObject rolePrefab = null;
        cameraMain.SetActive(false);
        if (LoadAssetsBundle.instance.GetLoadAssetsFlag())
        {
            rolePrefab = LoadAssetsBundle.instance.GetAssets("2" + roleType.Id()) as GameObject;
        }
        else
        {
            rolePrefab = Resources.Load<GameObject>("UIPlayerModel/2" + roleType.Id());
        }
            role = Instantiate(rolePrefab, roleRoot.position, Quaternion.identity);
            role.transform.parent = roleRoot;
        role.animation.Play("run");

        MissionManager.instance.inGame.SetFlameAppear(this);
        StartCoroutine("Flame");
    }

    // Update is called once per frame
    void Update() {
        if (isActive)
        {
            // The UI is looked up every frame until it exists. Once found, its button is wired,
            // and it is shown again whenever it becomes hidden.
            if (gotoInGame == null)
            {
                gotoInGame = MonoSingleton<UIManager>.Instance.GetUI<UI_FinishAnim>("UI_FinishAnim");
                if (gotoInGame != null)
                {
                    gotoInGame.btn_finishAnim.OnMouseClick = GoToInGameButton;
                }
            }
            else
            {
                if (!gotoInGame.gameObject.activeSelf)
                {
                    gotoInGame.SetVisible(true);
                }
            }
            period += Time.deltaTime;
            // Example: with gap 1 and three flames, flames 0, 1 and 2 appear about 1, 2 and 3
            // seconds after activation, and the next tick ends the sequence. A null entry still
            // uses up its slot.
            if (period > gap)
            {
                period = 0;
                if (count < flames.Length)
                {
                    if (flames[count] != null)
                    {
                        flames[count].SetActive(true);
                    }
                    count++;
                }
                else
                {
                    isActive = false;
                }
            }
        }
        if (waitingForStart)
        {
            if (roleRoot.position.z > 0)
            {
                GoToInGame();
            }
        }
    }
    
    IEnumerator Flame() {
        yield return new WaitForSeconds(0.5f);
        isActive = true;
    }
    public void GoToInGame()
    {
        waitingForStart = false;
        cameraMain.SetActive(true);
        localCamera.SetActive(false);
        inGame.StartGame();
        gameObject.transform.root.gameObject.SetActive(false);
        if (gotoInGame != null)
            gotoInGame.SetVisible(false);
    }

    void GoToInGameButton(UISceneWidget ue)
    {
        GoToInGame();
    }

}
