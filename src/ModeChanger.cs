/*
 * Switches the player between a robot form and a car form, counts kills until the level is won,
 * and stores a running score. Converter flips mc. It then enables one form's body, camera and
 * controls, disables the other's, and moves the new body to where the old one stood. Last, it
 * starts a coroutine that blinks the new body's renderers, using component lists cached in Start.
 * Update checks the kill count against totalEnemiesperlevel every frame, and CheckHowMuch is the
 * call that raises that count.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ModeChanger : MonoBehaviour
{

    /// <summary>
    /// Static, so every instance shares it and it can be read without a reference; any
    /// ModeChanger's Start resets it to 100.
    /// </summary>
    public static float _playerHeath;
    public Transform _robo, _car;
    public Transform _robo_controls, _car_controls;
    public Transform _robo_Cam, _car_Cam;
    public Sprite car, robot;
    public Image buton;
    /// <summary>
    /// Filled once in Start, so renderers added to the car or robot afterwards are left out of the
    /// blink.
    /// </summary>
    Component[] carMeshs;
    Component[] robmeshs;
    /// <summary>
    /// The level is won when currentenemy equals this value; each CheckHowMuch call adds one.
    /// </summary>
    public int totalEnemiesperlevel;
    public int currentenemy;
    public enum MC
    {
        Robo,
        car
    }

    /// <summary>
    /// Start sets this to Robo, so the scene has to begin with the robot shown and the car hidden
    /// to match.
    /// </summary>
    public MC mc;
    // Use this for initialization
    void Start()
    {
        _playerHeath = 100.0f;
        mc = MC.Robo;
        // Inactive objects are included: the car is inactive at Start.
        carMeshs = _car.GetComponentsInChildren<Component>(true);
        robmeshs = _robo.GetComponentsInChildren<Component>(true);
    }

    // Update is called once per frame
    void Update()
    {
        CheckWhoWin();
    }
    /// <summary>
    /// The button gets the other form's sprite, so it shows what the next press turns into. Every
    /// SetActive reads mc after it flips, which keeps each body, camera and control group in step
    /// with the new mode.
    /// </summary>
    public void Converter()
    {
        if (mc == MC.Robo)
        {
            buton.sprite = robot;
            mc = MC.car;
            _robo.gameObject.SetActive(mc == MC.Robo);
            _robo_Cam.gameObject.SetActive(mc == MC.Robo);
            _robo_controls.gameObject.SetActive(mc == MC.Robo);
            _car.gameObject.SetActive(mc == MC.car);
            _car_Cam.gameObject.SetActive(mc == MC.car);
            _car_controls.gameObject.SetActive(mc == MC.car);
            // Runs after activation, so the car appears where the robot stood; only position is
            // copied, not rotation.
            _car.transform.position = _robo.transform.position;

            StartCoroutine(AnimateSwitching(carMeshs));


        }

        else
        {
            buton.sprite = car;
            mc = MC.Robo;
            _robo.gameObject.SetActive(mc == MC.Robo);
            _robo_Cam.gameObject.SetActive(mc == MC.Robo);
            _robo_controls.gameObject.SetActive(mc == MC.Robo);
            _car.gameObject.SetActive(mc == MC.car);
            _car_Cam.gameObject.SetActive(mc == MC.car);
            _car_controls.gameObject.SetActive(mc == MC.car);
            _robo.transform.position = _car.transform.position;
            StartCoroutine(AnimateSwitching(robmeshs));

        }
    }
   
    /// <summary>
    /// Turns renderers off, on, off, on at 0.1 second gaps, so the effect lasts 0.4 seconds and
    /// ends visible. GetType is compared exactly, so subclasses of these renderer types are
    /// skipped.
    /// </summary>
    IEnumerator AnimateSwitching(Component[] obj)
    {
        yield return new WaitForSeconds(0.1f);
        foreach (Component _mesh in obj)
        {
            if (_mesh.GetType() == typeof(SkinnedMeshRenderer))
            {
                _mesh.GetComponent< SkinnedMeshRenderer>().enabled = false;
            }

            if (_mesh.GetType() == typeof(MeshRenderer))
            {
                _mesh.GetComponent< MeshRenderer>().enabled = false;
            }

        }
        yield return new WaitForSeconds(0.1f);
        foreach(Component _mesh in obj)
        {
            if (_mesh.GetType() == typeof(SkinnedMeshRenderer))
            {
                _mesh.GetComponent<SkinnedMeshRenderer>().enabled = true;
            }

            if (_mesh.GetType() == typeof(MeshRenderer))
            {
                _mesh.GetComponent<MeshRenderer>().enabled = true;
            }
        }
        yield return new WaitForSeconds(0.1f);
        foreach (Component _mesh in obj)
        {
            if (_mesh.GetType() == typeof(SkinnedMeshRenderer))
            {
                _mesh.GetComponent< SkinnedMeshRenderer>().enabled = false;
            }

            if (_mesh.GetType() == typeof(MeshRenderer))
            {
                _mesh.GetComponent< MeshRenderer>().enabled = false;
            }
        }
        yield return new WaitForSeconds(0.1f);
        foreach (Component _mesh in obj)
        {
            if (_mesh.GetType() == typeof(SkinnedMeshRenderer))
            {
                _mesh.GetComponent< SkinnedMeshRenderer>().enabled = true;
            }

            if (_mesh.GetType() == typeof(MeshRenderer))
            {
                _mesh.GetComponent< MeshRenderer>().enabled = true;
            }
        }
    }
    void CheckWhoWin()
    {
        // Only exact equality triggers the win, and a set pause or game-over flag holds it back.
        if (!GameController.IsGameOver && ! GameController.IsGamePaused && currentenemy == totalEnemiesperlevel)
        {
            // Looked up by name on each call, so the scene needs an object named GameManager that
            // carries a GameController.
            GameObject.Find("GameManager").GetComponent<GameController>().GameOverMessage(1);
        }
    }
    public void CheckHowMuch()
    {
        currentenemy++;
        ScoreCalculator();

    }
    /// <summary>
    /// PlayerPrefs.GetInt gives 0 for a missing key, so the first kill stores 100 and each later
    /// kill adds 1000: 100, 1100, 2100. CheckHowMuch ignores the return value.
    /// </summary>
    int ScoreCalculator()
    {
        int score = (PlayerPrefs.GetInt("Score") == 0 ? 100 : PlayerPrefs.GetInt("Score") + 1000);
        PlayerPrefs.SetInt("Score", score);
      
        return score;
    }
}
