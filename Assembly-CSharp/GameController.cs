/*
 * Runs a round's countdown and score. Each stickman headshot event adds a second, AddPoints sums
 * the score, and both Text fields refresh on every change. When the seconds reach zero, the point
 * total goes to the win screen.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
    [SerializeField] private Text time;
    [SerializeField] private Text points;
    private int pointsNum;
    public static GameController current;
    private int Seconds = 60;
    private float period = 1f;

    void Awake() {
        current = this;
    }

    void OnEnable() {
        EventManager.AddListener("OnStickmanHeadshot", OnHeadshot);
    }

    void OnDisable() {
        EventManager.RemoveListener("OnStickmanHeadshot", OnHeadshot);
    }

    void Start() {
        Setup();
    }

    void Setup() {
        time.text = 60 + string.Empty;
        points.text = 0 + string.Empty;
    }

    void OnHeadshot() {
        Seconds++;
        time.text = Seconds + string.Empty;
    }

    void Update() {
        // Once the timer hits zero, this early return stops the ticking, so GameOver is not called
        // again on every frame.
        if (Seconds == 0) {
            return;
        }
        // period drains by frame time; when it falls to zero or below, it resets to 1 and one
        // second is removed.
        if (period > 0) {
            period -= Time.deltaTime;
        }
        else {
            period = 1f;
            Seconds--;
            time.text = Seconds + string.Empty;
            if (Seconds == 0) {
                GameOver();
            }
        }
    }

    public void AddPoints(int amount) {
        pointsNum += amount;
        points.text = string.Empty + pointsNum;
    }

    void GameOver() {
        WinCanvasController.instance.OpenController(pointsNum);
    }
}
