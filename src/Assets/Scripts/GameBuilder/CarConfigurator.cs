/*
 * Applies the upgrade levels and cosmetic choices saved in PlayerPrefs to the car's physics and
 * sprites. configureCar reads four levels, each defaulting to 0, and uses each one as an index
 * into a ten-entry table to set wheel friction, BodyScript's fuel spend and tank size, and
 * wheel-joint suspension. initializeCar then places the car and fills the tank using the level
 * that configureCar read, so configureCar must run first, as GameLogic does.
 */
using UnityEngine;

public class CarConfigurator : MonoBehaviour {

	public Transform carBody;

	private int currentWheelLevel;
	private int currentInjectorLevel;
	private int currentSuspensionLevel;
	private int currentTankSizeLevel;

	/// <summary>
	/// Every table has ten entries, so stored levels must stay in 0–9; GarageController's
	/// showBuyDialog never saves a level of 10 or more.
	/// </summary>
	private float[] wheelFrictions = {0.1f, 0.3f, 0.5f, 0.7f, 0.9f, 1.1f, 1.3f, 1.5f, 1.7f, 2.0f};
	private float[] injectorFuelSpends = {0.02f, 0.018f, 0.016f, 0.014f, 0.012f, 0.010f, 0.009f, 0.008f, 0.007f, 0.005f};
	private float[] suspensionDampingRatios = {0.5f, 0.53f, 0.55f, 0.57f, 0.59f, 0.61f, 0.63f, 0.65f, 0.67f, 0.70f};

	private float[] suspensionFrequencies = {3.0f, 3.4f, 3.6f, 3.9f, 4.1f, 4.5f, 4.9f, 5.2f, 5.6f, 6.0f};

	private float[] tankSizes = {50.0f, 51.0f, 52.0f, 53.0f, 54.0f, 55.0f, 56.0f, 57.0f, 58.0f, 60.0f};
    
    
	public void configureCar () 
	{
		currentWheelLevel 		= PlayerPrefs.GetInt ("currentWheelLevel", 0);
		currentInjectorLevel 	= PlayerPrefs.GetInt ("currentInjectorLevel", 0);
		currentSuspensionLevel 	= PlayerPrefs.GetInt ("currentSuspensionLevel", 0);
		currentTankSizeLevel 	= PlayerPrefs.GetInt ("currentTankSizeLevel", 0);

		// One new material is shared by both wheel colliders, e.g. wheel level 3 gives friction
		// 0.7 with a fixed bounciness of 0.3.
		PhysicsMaterial2D pm = new PhysicsMaterial2D ();
		pm.friction = wheelFrictions[currentWheelLevel];
		pm.bounciness = 0.3f;
		
		carBody.FindChild ("BackWheel").GetComponent<CircleCollider2D> ().sharedMaterial = pm;
		carBody.FindChild ("FrontWheel").GetComponent<CircleCollider2D> ().sharedMaterial = pm;
		print ("wheelFrictions [" + currentWheelLevel + "]=" + wheelFrictions [currentWheelLevel]);
		
		carBody.GetComponent<BodyScript> ().fuelSpend = injectorFuelSpends [currentInjectorLevel];
		print ("injectorFuelSpends[" + currentInjectorLevel + "]=" + injectorFuelSpends [currentInjectorLevel]);
		
		carBody.GetComponent<BodyScript> ().maxTankSize = tankSizes [currentTankSizeLevel];
		print ("tankSizes[" + currentTankSizeLevel + "]=" + tankSizes [currentTankSizeLevel]);
		
		WheelJoint2D[] wj2d = carBody.GetComponents<WheelJoint2D> ();
		for (int i = 0; i < wj2d.Length; i++) 
		{
			// JointSuspension2D is a struct, so this is a copy; the assignment back to the joint
			// is what applies the new values.
			JointSuspension2D js2d = wj2d [i].suspension;
			
			js2d.dampingRatio = suspensionDampingRatios [currentSuspensionLevel];
			js2d.frequency = suspensionFrequencies [currentSuspensionLevel];
			wj2d [i].suspension = js2d;
			print ("suspensionDampingRatios[" + currentSuspensionLevel + "]=" + suspensionDampingRatios [currentSuspensionLevel]);
			print ("suspensionFrequencies[" + currentSuspensionLevel + "]=" + suspensionFrequencies [currentSuspensionLevel]);
		}
		
		
		// The cosmetic indices use the same PlayerPrefs keys that GarageController saves, and both
		// wheels share the single wheelCust choice.
		carBody.GetComponent<RendererAnimation>().startAnimation(PlayerPrefs.GetInt("colorCust", 0));
		carBody.FindChild("Tribal").GetComponent<RendererAnimation>().startAnimation(PlayerPrefs.GetInt("tribalCust", 0));
		carBody.FindChild("BackWheel").GetComponent<RendererAnimation>().startAnimation(PlayerPrefs.GetInt("wheelCust", 0));
		carBody.FindChild("FrontWheel").GetComponent<RendererAnimation>().startAnimation(PlayerPrefs.GetInt("wheelCust", 0));
    }

	public void initializeCar(Vector3 position)
	{
		carBody.localPosition = position;
		carBody.rotation = Camera.main.transform.rotation;
		// Overwrites any fuel value with the full tank for the configured level.
		carBody.GetComponent<BodyScript> ().fuel = tankSizes[currentTankSizeLevel];
	}
}
