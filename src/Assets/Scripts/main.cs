using UnityEngine;

//Основой всей механики игры является изменение гравитации в зависимости от положения устройств
public class main : MonoBehaviour {

	//стрелка, которая отображает направление гравитации
	public Transform arrow;
	//точка якоря, к которой относительно которой рассчитывается положение устройства
	public Transform gravityPoint;

	public Transform car;
    public Transform camera;
    public Transform body;

	public GameLogic gameLogic;

	//если на объекте, к которому прикреплен этот скрипт,
	//используется Rigidbody2D, желаемое ускорение можно опеределить с поммощью вектора
	//так как в реальности ускорение всегда парллельно оси x и направленно в центр координат,
	//достаточно определить только одну его координату
	public float acseleration = 9.81f;

	void Update() {

		if (!gameLogic.gameActive) {
			return;
		}

		//получение последнего значения ускорения устройства
		Vector3 dir = Input.acceleration;

		// Follows the body at z -10 so the camera stays in front of the 2D scene.
		camera.position = new Vector3(body.position.x, body.position.y, -10);
		camera.rotation = body.rotation;

		// Main camera counter-rotates by the car's z angle.
		Camera.main.transform.rotation = Quaternion.Euler (0, 0, -car.rotation.eulerAngles.z);
		
		// Dropping z before normalising keeps gravity in the 2D plane. Example: (0.3, -0.4, -0.9)
		// becomes (0.6, -0.8), then (5.886, -7.848). A zero x,y normalises to zero, giving no
		// gravity.
		dir.z = 0;
		//нормализация вектора
		dir = dir.normalized;
		//установка нужного ускорения
		dir = dir * acseleration;
		
		//Получение нормализованного вектора гравитации из ускорения
		Physics2D.gravity = dir;
		
		//Модификация положения стрелки для того чтобы она всегда указывала в правильном направлении
		if(arrow) {
			// Acos gives 0 to 180 degrees, mirrored to 180 to 360 when y is negative, then shifted
			// by 90. Example: straight down gives 90, then 270, then 360.
			float angle = Mathf.Acos( dir.x / acseleration)/ (Mathf.PI) * 180; 
			if(dir.y < 0) {
				angle = 360 - angle;
			}
			angle = angle + 90;
			arrow.rotation = Quaternion.Euler(0,0,angle);
		}
	}
}
