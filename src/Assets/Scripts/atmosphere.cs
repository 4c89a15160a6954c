using UnityEngine;

//Этот скрипт должен бить прикреплен к планете, а именно,
//к объекту, на котором расположен collider типа trigger,
//который определяет диапазон действие планеты, а так же и скорость падения
public class atmosphere : MonoBehaviour {

    /// <summary>
    /// Only logs trigger entry and exit.
    /// </summary>
    void OnTriggerExit2D(Collider2D other){
        print("OnTriggerExit2D");
    }

    void OnTriggerEnter2D(Collider2D other){
        print("OnTriggerEnter2D");
    }

}
