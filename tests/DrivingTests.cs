/*
 * Drives a player car on a road built by Rigs and checks each control scheme and the parts that
 * follow the car. Every test first calls Drive, which stores the control choice both in
 * PlayerPrefs and in CarMobileControl.ControlWithTouch, loads Lvl01, builds the car inside
 * StandIn.Build and runs 0.1 s so the added components have started before any input is set. The
 * tests then set tilt, touches, axes or keys through StandIn, step one frame and read the torques
 * and angles written to the car's wheels.
 */
using UnityEngine;
using Xunit;

// Driving, by tilt, touch or keys; waypoints; AI cars; the speedometer and the following camera
public class DrivingTests : GameTest
{
	/// <summary>
	/// Set by Drive and read by every test; xUnit makes a new instance for each test, so it never
	/// carries over.
	/// </summary>
	CarPublics car;

	void Drive (bool touch, bool keys = false)
	{
		// as chosen in the main menu
		PlayerPrefs.SetInt("ControlWithTouch", touch ? 1 : 0);
		CarMobileControl.ControlWithTouch = touch;
		Scene("Lvl01");
		StandIn.Build(() =>
		{
			GameObject road = Rigs.Road(5);
			car = Rigs.Car("PlayerCar", road, 0);
			// Added disabled; the tilt test asserts it is enabled after Drive, so the switch-on
			// has to come from code running during the 0.1 s, not from this line.
			Add<CarMobileControl>(car.gameObject).enabled = false;
			if (keys) Add<CarKeyboardControl>(car.gameObject);
			Add<TurnOnCar>(car.gameObject).isPlayer = true;
		});
		StandIn.Run(0.1f);
	}

	[Fact]
	public void TiltSteersAndTouchHalvesGiveGasAndReverse ()
	{
		Drive(false);
		Assert.True(car.GetComponent<CarMobileControl>().enabled);
		Assert.Same(car.gameObject, MNGR.PlayerGObj);
		Assert.True(GameObject.Find("CarControls"));
		StandIn.SetAcceleration(new Vector3(0.3f, 0, 0));
		StandIn.Frame();
		Assert.True(car.Wheels[0].steerAngle > 10);
		// Touch at x 1000 must give forward torque of 2% of MaxEnginePower with the back lights
		// off, and x 200 must give -1%, reverse at half the forward share.
		StandIn.SetTouches(new Touch(0, new Vector2(1000, 300), TouchPhase.Stationary));
		StandIn.Frame();
		Assert.Equal(car.MaxEnginePower * 0.02f, car.Wheels[0].motorTorque);
		Assert.False(car.BackLightsObj.activeSelf);
		StandIn.SetTouches(new Touch(0, new Vector2(200, 300), TouchPhase.Stationary));
		StandIn.Frame();
		Assert.Equal(car.MaxEnginePower * -0.01f, car.Wheels[0].motorTorque);
	}

	[Fact]
	public void TouchModeSplitsTheScreenInFifths ()
	{
		Drive(true);
		Assert.True(GameObject.Find("CarControlsTouch"));
		// In touch mode x 1100 gives gas at 2% of MaxEnginePower, x 500 steers to about +30
		// degrees and x 100 to about -30 degrees.
		StandIn.SetTouches(new Touch(0, new Vector2(1100, 300), TouchPhase.Stationary));
		StandIn.Frame();
		Assert.Equal(car.MaxEnginePower * 0.02f, car.Wheels[0].motorTorque);
		StandIn.SetTouches(new Touch(0, new Vector2(500, 300), TouchPhase.Stationary));
		StandIn.Frame();
		Assert.InRange(car.Wheels[0].steerAngle, 29, 31);
		StandIn.SetTouches(new Touch(0, new Vector2(100, 300), TouchPhase.Stationary));
		StandIn.Frame();
		Assert.InRange(car.Wheels[0].steerAngle, -31, -29);
	}

	[Fact]
	public void KeysGiveGasSteerAndBrake ()
	{
		Drive(false, true);
		StandIn.SetAxis("Vertical", 1);
		StandIn.SetAxis("Horizontal", -1);
		StandIn.Frame();
		Assert.True(car.Wheels[0].motorTorque > 0);
		Assert.InRange(car.Wheels[0].steerAngle, -31, -29);
		// Space brakes: motor torque falls to 0 and the rear wheel at index 2 gets
		// CarPublics.BrakePower, which must equal 1000 * 0.04 = 40.
		StandIn.SetKey(KeyCode.Space, true);
		StandIn.Frame();
		Assert.Equal(0, car.Wheels[0].motorTorque);
		Assert.Equal(CarPublics.BrakePower, car.Wheels[2].brakeTorque);
		Assert.Equal(1000 * 0.04f, CarPublics.BrakePower);
	}

	[Fact]
	public void WaypointsAdvanceAsTheCarPassesThem ()
	{
		Drive(false, true);
		PointManager pm = car.GetComponent<PointManager>();
		// Moves the car in 0.5 m steps from z 0 to 14 with one frame each, 29 frames, so
		// PointManager sees every position on the way.
		for (float z = 0; z <= 14; z += 0.5f)
		{
			car.transform.position = new Vector3(0, 0, z);
			StandIn.Frame();
		}
		// After 14 m the car must have passed two waypoints, with PosValue between 2.3 and 2.5,
		// just beyond CurrentPoint.
		Assert.Equal(2, pm.CurrentPoint);
		Assert.InRange(pm.PosValue, 2.3f, 2.5f);
	}

	[Fact]
	public void AiCarKeepsBehindItsTargetAndUnloadsItsPassengersAtTheEnd ()
	{
		Drive(false, true);
		CarPublics ai = null;
		CharacterPublics rider = null;
		StandIn.Build(() =>
		{
			// The AI car is placed on the player's road points, found by the name Points.
			ai = Rigs.Car("AICar", GameObject.Find("Points"), 15);
			ai.GetComponent<CarAI>().Target = car.gameObject;
			ai.GetComponent<CarAI>().ApllyStateForOnBoard = true;
			rider = Scenes.Enemy("Rider", 0, 15);
			Add<CharacterNothing>(rider.gameObject);
			rider.CharacterActions = new[] {
				new CharacterAction { State = CharStt.DriveCar, GObject = ai.gameObject },
				new CharacterAction { State = CharStt.Nothing }
			};
		});
		StandIn.Run(1.2f);
		Assert.True(ai.GetComponent<CarAI>().enabled);
		Assert.Same(ai.transform, rider.transform.parent);
		// Rear brake torque 50 is what CarAI must hold while it keeps behind a Target.
		Assert.Equal(50, ai.Wheels[2].brakeTorque);

		// CurrentPoint 4 with Target cleared sends the AI car to the end of its route; within 1.5
		// s the rider must be unparented and set to Nothing, and the car switched off.
		ai.GetComponent<PointManager>().CurrentPoint = 4;
		ai.GetComponent<CarAI>().Target = null;
		StandIn.Run(1.5f);
		Assert.Null(rider.transform.parent);
		Assert.Equal(CharStt.Nothing, rider.State);
		Assert.False(ai.SwitchOnOff);
	}

	[Fact]
	public void SpeedometerAndFollowingCameraMoveWithTheCar ()
	{
		Drive(false, true);
		GameObject needle = null, follower = null;
		StandIn.Build(() =>
		{
			needle = Make("Needle");
			Add<SpeedMeter>(car.gameObject).UISpeedMeter = needle;
			follower = Make("Follower");
			FollowerGO f = Add<FollowerGO>(follower);
			f.Targert = car.gameObject;
			f.Height = 2;
			f.Distance = 5;
		});
		// At 6.75 along z the needle's z angle must be 0 to two decimals; the follower, Height 2
		// above and Distance 5 behind the car at (3, 0, 20), lands on (3, 2, 15).
		car.rigidbody.velocity = new Vector3(0, 0, 6.75f);
		car.transform.position = new Vector3(3, 0, 20);
		StandIn.Frame();
		Assert.Equal(0, needle.transform.localEulerAngles.z, 2);
		Assert.Equal(new Vector3(3, 2, 15), follower.transform.position);
	}
}
