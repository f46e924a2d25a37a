using System.Collections.Generic;
using System.Linq;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The game's FSM actions, run in FSM states on a monster as the plug-in runs them.</summary>
    public class ActionTests
    {
        /// <summary>Takes the OnHurt that a melee attack sends up the player's hierarchy.</summary>
        class Hurt : MonoBehaviour
        {
            public readonly List<float> Damage = new List<float>();
            void OnHurt(float damage) { Damage.Add(damage); }
        }

        [Fact]
        public void AMonsterAttacksThePlayerInRangeEachTimeAndThenSaysAllAttacksAreDone()
        {
            Fresh.Engine();
            var player = new GameObject("Player") { tag = "Player" };
            Hurt hurt = player.AddComponent<Hurt>();
            player.transform.position = new Vector3(0, 0, 20);
            var monster = new GameObject("Monster");
            monster.AddComponent<Animation>();
            FsmEvent inRange = new FsmEvent("IN RANGE"), attacked = new FsmEvent("ATTACKED"), done = new FsmEvent("ALL DONE");
            var fsm = new Fsm(monster);
            fsm.Transitions[inRange] = fsm.Transitions[attacked] = new FsmStateAction[] { new AttackLogic { gameObject = new FsmOwnerDefault(), targetObject = player,
                attackAnimName = "attack", attackType = MonsterAttakType.近战, damage = 2, attackTimes = 2, AfterAttackEvent = attacked, AfterAllAttackEvent = done } };
            fsm.Transitions[done] = new FsmStateAction[0];
            fsm.EnterState(new DistanceCheck { gameObject = new FsmOwnerDefault(), targetObject = player, distance = 5, inDistanceEvent = inRange });
            UnityEngine.StandIn.Engine.RunSeconds(1);
            Assert.Empty(fsm.SentEvents);
            player.transform.position = new Vector3(0, 0, 3);
            UnityEngine.StandIn.Engine.RunSeconds(3);
            Assert.Equal(new[] { "IN RANGE", "ATTACKED", "ALL DONE" }, fsm.SentEvents.Select(e => e.Name));
            Assert.Equal(new[] { 2f, 2f }, hurt.Damage);
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }

        [Fact]
        public void AMonsterComingIntoTheMainCameraAndLeavingItSendsInViewThenOutView()
        {
            Fresh.Boot();
            new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
            var monster = new GameObject("Monster");
            monster.AddComponent<MeshRenderer>();
            monster.transform.position = new Vector3(0, 0, -10);
            FsmEvent inView = new FsmEvent("IN VIEW"), outView = new FsmEvent("OUT OF VIEW"), go = new FsmEvent("GO");
            var fsm = new Fsm(monster);
            var hidden = new FsmStateAction[] { new CameraViewCheck { target = new FsmOwnerDefault(), inViewEvent = inView }, new SpecialControlCheck { id = 1, goEvent = go } };
            fsm.Transitions[inView] = new FsmStateAction[] { new CameraViewCheck { target = new FsmOwnerDefault(), outViewEvent = outView } };
            fsm.Transitions[outView] = hidden;
            fsm.EnterState(hidden);
            UnityEngine.StandIn.Engine.RunFrames(5);
            Assert.Empty(fsm.SentEvents);
            monster.transform.position = new Vector3(0, 0, 10);
            UnityEngine.StandIn.Engine.RunFrames(1);
            monster.transform.position = new Vector3(0, 0, -10);
            UnityEngine.StandIn.Engine.RunFrames(1);
            // The server control has no entry for the portal animation, so the Boot's manager lets it show: no GO.
            Assert.NotNull(ServerSpecialControlManager.instance);
            Assert.Equal(new[] { "IN VIEW", "OUT OF VIEW" }, fsm.SentEvents.Select(e => e.Name));
            Assert.Empty(UnityEngine.StandIn.Engine.Errors);
        }
    }
}
