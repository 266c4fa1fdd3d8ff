/*
 * Takes the passenger through walking, boarding, riding, getting out and being run over. Each test
 * advances time with Game.Wait and reads positions, parents, sounds and the static OnStartMission
 * event.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class PassengerTests
{
    /// <summary>
    /// Walking to this point makes the passenger board the car.
    /// </summary>
    static readonly Vector3 Handle = new Vector3(1.5f, 0f, 0f);

    [Fact]
    public void WalksToThePointAtHalfTheAgentsSpeed()
    {
        Game.Load();
        var passenger = Game.Object("Passenger");

        passenger.GetComponent<Passenger>().SetDestination(new Vector3(0f, 0f, 0f));
        Game.Wait(1f);

        // 6 - 3.5 / 2 = 4.25: starting from z 6 at half of a 3.5 speed, one second of walking
        // covers 1.75 toward the origin.
        Assert.Equal(6f - 3.5f / 2f, passenger.transform.position.z, 1);
    }

    [Fact]
    public void BoardsAtTheHandleRidesAndGetsOutWhenTold()
    {
        Game.Load();
        var passenger = Game.Get<Passenger>("Passenger");
        var trips = new List<bool>();
        void OnStartMission(bool started) => trips.Add(started);
        // The event is static, so the handler is removed in finally to keep it from firing into
        // later tests.
        Passenger.OnStartMission += OnStartMission;
        try
        {
            passenger.SetDestination(Handle);
            var log = Game.Log(() => Game.Wait(8f));
            Assert.Contains("Sound: OpenDoor", log);
            Assert.Contains("Sound: CloseDoor", log);
            Assert.Equal(new[] { true }, trips);
            // Riding means being parented to SitPoint. Getting out unparents the passenger and
            // fires the event with false, and the object is gone ten seconds later.
            Assert.Equal("SitPoint", passenger.transform.parent.gameObject.name);

            passenger.getOut = true;
            Game.Wait(3f);
            Assert.Equal(new[] { true, false }, trips);
            Assert.Null(passenger.transform.parent);
            Game.Wait(10f);
            Assert.Null(Game.Object("Passenger"));
        }
        finally
        {
            Passenger.OnStartMission -= OnStartMission;
        }
    }

    [Fact]
    public void AFastVehicleKillsThePassenger()
    {
        Game.Load();
        // 8 is above the speed of 5 that the last test shows is harmless. The passenger component
        // goes, PlayerRoot's collider is enabled, and the object is removed later.
        Game.Get<Rigidbody>("Car").velocity = new Vector3(0f, 0f, 8f);

        Assert.Contains("Sound: Death", Game.Log(() => Game.Wait(1f)));
        Assert.Null(Game.Get<Passenger>("Passenger"));
        Assert.True(Game.Get<SphereCollider>("PlayerRoot").enabled);
        Game.Wait(10f);
        Assert.Null(Game.Object("Passenger"));
    }

    [Fact]
    public void IgnoresTheCabWhilePlayingAndVehiclesAtFiveOrSlower()
    {
        Game.Load();
        // While CanPlay is true the passenger does not board, even after five seconds at the
        // handle.
        GameControl.manager.CanPlay = true;
        var passenger = Game.Get<Passenger>("Passenger");
        passenger.SetDestination(Handle);
        Game.Wait(5f);
        Assert.False(passenger.insideCar);

        Game.Load();
        Game.Get<Rigidbody>("Car").velocity = new Vector3(0f, 0f, 5f);
        Assert.DoesNotContain("Sound: Death", Game.Log(() => Game.Wait(2f)));
        Assert.NotNull(Game.Get<Passenger>("Passenger"));
    }
}
