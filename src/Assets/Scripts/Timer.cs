using UnityEngine;
using UnityEngine.UI;

//Простой скрипт, который отображает время прошедшее с начала игры
public class Timer : MonoBehaviour {

    //переменная хранящее прошедшее с начала игры время
	public float timeOut=0;
    //Ссылка на компонент Text, которому выводится время
	public Text timerText;
    //если этот флаг истинный, то таймер не обивляет значение времени
	public bool isPaused;

	/// <summary>
	/// Best time in seconds, read only in Start and reset. After it is passed, every later second
	/// saves again.
	/// </summary>
	int bestTimeInt = 0;
	public string bestTimeIntPerstVar = "best_time_int";
	public string bestTimeStringPerstVar = "best_time";

    //ссылка на компонент Animator, который отвечает за анимацию списка с лучшим результатом
	public Animator notificationAnimator;

    //ссылка на объект, ответственный за логику игры и содержащий список форм
	public GameLogic gl;


	// Use this for initialization
	void Start () {
		bestTimeInt = PlayerPrefs.GetInt (bestTimeIntPerstVar, 0);
        timerText = transform.GetComponent<Text>();
	}
	
	// Update is called once per frame
	void Update () {

        //если таймер находится в состоянии паузы ничего не обновляем
		if (isPaused) {
			return;
		}
        //получаем время прошедшее с последнего кадра и заносим в переменную timeOut
        //(время с начала игры)
		int secondsBefore = (int)timeOut;
		timeOut = timeOut + Time.deltaTime;
		
		int secondsAfter = (int)timeOut;

		if (secondsBefore != secondsAfter) {
				timerText.text = toDoubleString (secondsAfter / 60) + ":" + toDoubleString (secondsAfter % 60);

            // Tutorial runs never touch the best time.
            if (gl.isTutorial)
            {
                return;
            }

            //если прошедшее время стало больше чем лучший результат - обновляем его
			if(secondsAfter > bestTimeInt){

                //включаем список лучших результатов
				if(bestTimeInt > 0){
					notificationAnimator.SetInteger("state",1);
				}

				string newTime = toDoubleString (secondsAfter / 60) + ":" + toDoubleString (secondsAfter % 60);
				
				// Seconds and text are saved together. The main menu reads the text key.
				PlayerPrefs.SetInt(bestTimeIntPerstVar, secondsAfter);
				PlayerPrefs.SetString(bestTimeStringPerstVar, newTime);
			}

			
		}
	}

	/// <summary>
	/// Pads to two digits: 7 gives "07", 12 gives "12". Values over 99 give three digits.
	/// </summary>
	public string toDoubleString(int i){
		if (i > 9) {
			return i.ToString();
		}
		return "0" + i.ToString();
	}



	public int getGameTime(){
		return (int) timeOut;
	}

	void saveBestTime(){
	}

    //обнуление таймера, вызывается после конца игры
	public void reset(){
		timerText.text = "00:00";
		timeOut = 0;
		isPaused = false;
		// Re-reads the saved best so the next run compares against it.
		bestTimeInt = PlayerPrefs.GetInt (bestTimeIntPerstVar, 0);
	}
}
