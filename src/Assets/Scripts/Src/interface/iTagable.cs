using UnityEngine;

/**
 * Интерфейс для того чтобы определить тэг (int) на обьекте
 */
public interface iTagable {

	/**
	 * Метод возвращает значение тэга
	 */
	 int getTag ();
}
