// Tests of the framework of 002_part: states, actions, the world's stack, server replies, swipes
// and packed arrays.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FrameworkTests
{
	/// <summary>
	/// xUnit builds a new instance for every test, so the shared PlayerLoop is reset before each
	/// one. The assembly attribute keeps tests from running at the same time on that shared loop.
	/// </summary>
	public FrameworkTests()
	{
		PlayerLoop.Reset();
	}
	
	/// <summary>
	/// Each override calls the base method first, so the base behaviour still runs and the log only
	/// adds the order in which the controller calls them. All states in a test share one log list.
	/// </summary>
	public class RecordingState : BasicState
	{
		public List<string> log;
		public string label;
		public int executed;
		
		public override void SetController(StateController aController)
		{
			base.SetController(aController);
			log.Add(label + ".SetController");
		}
		public override void Enter() { base.Enter(); log.Add(label + ".Enter"); }
		public override void Exit() { base.Exit(); log.Add(label + ".Exit"); }
		public override void Execute(int aStep) { executed++; }
	}
	
	[Fact]
	public void StateChangeExitsTheOldStateBeforeTheNewOneEnters()
	{
		List<string> log = new List<string>();
		StateController controller = ScriptableObject.CreateInstance<StateController>();
		RecordingState first = ScriptableObject.CreateInstance<RecordingState>();
		RecordingState second = ScriptableObject.CreateInstance<RecordingState>();
		first.log = second.log = log;
		first.label = "first";
		second.label = "second";
		// The first change happens before the handler is added and the log is cleared, so only the
		// switch from first to second is recorded.
		controller.ChangeState(first);
		controller.onStateChange += (BasicState aState) => log.Add("onStateChange " + ((RecordingState)aState).label);
		log.Clear();
		
		controller.ChangeState(second);
		
		Assert.Equal(new[] { "first.Exit", "second.SetController", "onStateChange second", "second.Enter" }, log);
		Assert.Same(second, controller.state);
	}
	
	public class CountingAction : BasicAction
	{
		public int executed;
		public int exits;
		/// <summary>
		/// The count starts at 1 on the first Execute, so the default of -1 never matches and such
		/// an action never removes itself.
		/// </summary>
		public int removeAfter = -1;
		
		public override void Execute(int aStep)
		{
			executed++;
			if(executed == removeAfter)
				RemoveActionFromController();
		}
		public override void Exit() { base.Exit(); exits++; }
		public override bool RemoveActionCopies(BasicAction aAction) { return aAction is CountingAction; }
	}
	
	[Fact]
	public void ActionsRunEachStepLeaveOnTheirExitAndCopiesAreDropped()
	{
		ActionsController controller = ScriptableObject.CreateInstance<ActionsController>();
		CountingAction once = ScriptableObject.CreateInstance<CountingAction>();
		CountingAction twice = ScriptableObject.CreateInstance<CountingAction>();
		once.removeAfter = 1;
		twice.removeAfter = 2;
		controller.AddAction(once);
		controller.AddAction(twice);
		
		// Trace: at step 0 both actions run, and once reaches 1 and removes itself while twice is
		// at 1. At step 1 twice reaches 2 and removes itself. At step 2 neither runs.
		controller.Execute(0);
		controller.Execute(1);
		controller.Execute(2);
		
		Assert.Equal(1, once.executed);
		Assert.Equal(2, twice.executed);
		Assert.Equal(1, once.exits);
		
		CountingAction first = ScriptableObject.CreateInstance<CountingAction>();
		CountingAction copy = ScriptableObject.CreateInstance<CountingAction>();
		controller.AddAction(first);
		// RemoveActionCopies treats any CountingAction as a copy. Adding with true leaves first
		// exited without ever running, and copy runs once at step 3.
		controller.AddAction(copy, true);
		controller.Execute(3);
		
		Assert.Equal(1, first.exits);
		Assert.Equal(0, first.executed);
		Assert.Equal(1, copy.executed);
	}
	
	public class CountingWorld : StandardWorld
	{
		/// <summary>
		/// These expose the protected mSteps and mPaused of StandardWorld for the test.
		/// </summary>
		public int steps { get { return mSteps; } }
		public bool paused { set { mPaused = value; } }
	}
	
	[Fact]
	public void TheWorldsStackExecutesItsControllersOnlyOnUnpausedSteps()
	{
		CountingWorld world = new GameObject("World").AddComponent<CountingWorld>();
		// One frame runs before the state is set, so the world has been through the loop before
		// its stateController is used.
		PlayerLoop.RunFrame();
		RecordingState state = ScriptableObject.CreateInstance<RecordingState>();
		state.log = new List<string>();
		world.stateController.ChangeState(state);
		
		for(int i = 0; i < 30; i++)
			PlayerLoop.RunFrame();
		int steps = world.steps;
		Assert.True(steps > 0);
		// Every counted world step executed the state exactly once.
		Assert.Equal(steps, state.executed);
		
		world.paused = true;
		for(int i = 0; i < 30; i++)
			PlayerLoop.RunFrame();
		Assert.Equal(steps, world.steps);
		Assert.Equal(steps, state.executed);
	}
	
	[Fact]
	public void AServerReplyIsReadByPathIndexAndUnescapedValue()
	{
		// Paths read name>index down the tree and @name for an attribute. Two roots, hub and
		// boosts, are both reachable from the reply. The name is escaped twice: %25 is '%', so one
		// pass gives Big%20Al and a second gives Big Al.
		XMLNode reply = new XMLParser().Parse("<?xml version=\"1.0\"?><hub creditsearnedpermatch=\"50\"><schema>"
			+ "<field xarm_player_id=\"7\" xarm_player_firstname=\"Big%2520Al\"/><field xarm_player_id=\"8\"/>"
			+ "</schema></hub><boosts><schema><field boost_name=\"Ox\"/></schema></boosts>");
		
		Assert.Equal("50", reply.GetValue("hub>0>@creditsearnedpermatch"));
		Assert.Equal("8", reply.GetNode("hub>0>schema>0>field>1").GetValue("@xarm_player_id"));
		Assert.Equal("Big Al", reply.GetNode("hub>0>schema>0>field>0").GetUnescapedValue("@xarm_player_firstname"));
		Assert.Equal(2, reply.GetNodeList("hub>0>schema>0>field").Count);
		Assert.Equal("Ox", reply.GetNode("boosts>0>schema>0>field>0").GetValue("@boost_name"));
		// A missing attribute gives null rather than an empty string.
		Assert.Null(reply.GetValue("hub>0>@missing"));
	}
	
	[Fact]
	public void TouchesBecomeSwipesAndTaps()
	{
		SwipeDetection detector = ScriptableObject.CreateInstance<SwipeDetection>();
		// An empty Hashtable leaves the detector on whatever defaults Constructor sets.
		detector.Constructor(new Hashtable());
		List<string> seen = new List<string>();
		detector.onLeftSwipe += (SwipeTouch aTouch) => seen.Add(aTouch.finalAction);
		detector.onRightSwipe += (SwipeTouch aTouch) => seen.Add(aTouch.finalAction);
		detector.onUpSwipe += (SwipeTouch aTouch) => seen.Add(aTouch.finalAction);
		detector.onDownSwipe += (SwipeTouch aTouch) => seen.Add(aTouch.finalAction);
		detector.onTap += (SwipeTouch aTouch) => seen.Add(aTouch.finalAction);
		
		// Each swipe moves 200 pixels along one axis and drifts 10 to 20 along the other, so only
		// the direction decides it. Going from y 300 to 500 counts as up, so y grows upward.
		Input.QueueSwipe(new Vector2(300, 300), new Vector2(500, 320), 3);
		Input.QueueSwipe(new Vector2(300, 300), new Vector2(100, 280), 3);
		Input.QueueSwipe(new Vector2(300, 300), new Vector2(310, 500), 3);
		Input.QueueSwipe(new Vector2(300, 300), new Vector2(290, 100), 3);
		Input.QueueTap(new Vector2(300, 300));
		// The detector is a ScriptableObject, so the test calls OnUpdate by hand after each frame.
		for(int i = 0; i < 40; i++)
		{
			PlayerLoop.RunFrame();
			detector.OnUpdate();
		}
		
		Assert.Equal(new[] { SwipeTouch.ACTION_SWIPERIGHT, SwipeTouch.ACTION_SWIPELEFT, SwipeTouch.ACTION_SWIPEUP,
			SwipeTouch.ACTION_SWIPEDOWN, SwipeTouch.ACTION_TAP }, seen);
	}
	
	[Fact]
	public void PackedArraysUnpackToTheirItems()
	{
		ArrayList items = new ArrayList { 1, 2, 3 };
		
		Assert.Equal("1,2,3", ArrayPacker.Pack(items, ","));
		Assert.Equal(new ArrayList { "1", "2", "3" }, ArrayPacker.Unpack("1,2,3", ","));
		// With "|" as the separator, the comma in "2,5" survives the round trip. Every item comes
		// back as a string.
		Assert.Equal(new ArrayList { "1", "2,5", "3" }, ArrayPacker.Unpack(ArrayPacker.Pack(new ArrayList { 1, "2,5", 3 }, "|"), "|"));
		Assert.Equal(string.Empty, ArrayPacker.Pack(new ArrayList(), ","));
		// An empty string unpacks to no items, not to one empty item.
		Assert.Empty(ArrayPacker.Unpack(string.Empty, ","));
	}
}
