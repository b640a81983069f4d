/*
 * Chooses commands for mPuppet by overriding hooks of XArmAI_ControllerBase, rolling
 * UnityEngine.Random.Range against fixed cutoffs and queueing strings with SendCommand. Each
 * else-if branch rolls anew, so at most one move is queued per chain. The idle chain reaches for a
 * fist choke, an arm bar and a neck crank at 0.5% each, all closed while mIsDiaperDude is true.
 * The blocking hook can send a pin attempt with no roll at all.
 */
using System;
using UnityEngine;

public class XArmAI_HomerMoore : XArmAI_ControllerBase {

    protected override void OpponentAttacking() {
        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            SendCommand(XArmCommands.COMMAND_BLOCK);
            return;
        }
    }

    protected override void OpponentAttackRecovering() {
        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            // There is no return after BLANK, so the uppercut, jab and fist choke rolls below
            // still run.
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_UPPERCUT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) >= 99 && mXArmOpponent.health < 30 && mIsDiaperDude == false) {
            // This is the third chance in the chain: the fist choke needs a 1% roll, opponent
            // health under 30 and mIsDiaperDude false.
            SendCommand(XArmCommands.COMMAND_FISTCHOKE_ATTEMPT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }

    protected override void OpponentBlocking() {
        if (UnityEngine.Random.Range(0, 100) > 98 && mBlockCount > 50) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 300) > 298 && mIsDiaperDude == false || mBlockCount > (80 - mOpponentLevel * 2)) {
            // && binds tighter than ||, so the condition reads (roll && !mIsDiaperDude) ||
            // mBlockCount > 80 - 2 * mOpponentLevel. Once the block count passes that threshold,
            // the pin is sent on every call that reaches this branch, whatever the roll or
            // mIsDiaperDude. At level 10 the threshold is 60, so 61 blocks suffice. Otherwise
            // Range(0, 300) > 298 passes only on 299, a 1 in 300 chance.
            SendCommand(XArmCommands.COMMAND_PINATTEMPT);
        }
        else if (UnityEngine.Random.Range(0, 300) > 298 && mBlockCount > (80) && mIsDiaperDude == false) {
            SendCommand(XArmCommands.COMMAND_FISTCHOKE_ATTEMPT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }

    protected override void OpponentIdling() {

        // At mPunchingFrequency 95 only 96..99 pass this gate, 4% of calls; the inner chain then
        // picks at most one move.
        if (UnityEngine.Random.Range(0, 100) > mPunchingFrequency) {
            if (UnityEngine.Random.Range(0, 100) > 95) {
                SendCommand(XArmCommands.COMMAND_JAB);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 97) {
                SendCommand(XArmCommands.COMMAND_HOOK);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 96) {
                SendCommand(XArmCommands.COMMAND_CROSS);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_COLLARTIE);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_HAMMERFIST);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 200) > 198 && mIsDiaperDude == false) {
                // Range(0, 200) > 198 passes only on 199, so each of these last three moves is a
                // 0.5% roll.
                SendCommand(XArmCommands.COMMAND_FISTCHOKE_ATTEMPT);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 200) > 198 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_ARMBAR_ATTEMPT);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 200) > 198 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_NECKCRANK);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
        }
    }

    protected override void PuppetJabbing() {
        // Base behaviour runs first, then a 1% cross or, failing that, a 1% jab.
        base.PuppetJabbing();
        if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_CROSS);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }

    protected override void OpponentAttackStartup() {

        // In NORMAL_MODE a 5% roll (95..99) queues a triceps trap attempt and BLOCK without
        // returning.
        if (mMode == NORMAL_MODE && UnityEngine.Random.Range(0, 100) > 95) {
            SendCommand(XArmCommands.COMMAND_TRICEPSTRAP_ATTEMPT);
            SendCommand(XArmCommands.COMMAND_BLOCK);
        }

        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            SendCommand(XArmCommands.COMMAND_BLOCK);
            return;
        }

        if (UnityEngine.Random.Range(0, 100) > mBlockingFrequency) {

            // Range(0, 50) > 24 passes on 25..49, half the time, so block and dodge are equally
            // likely past the mBlockingFrequency gate.
            if (UnityEngine.Random.Range(0, 50) > 24) {
                SendCommand(XArmCommands.COMMAND_BLOCK);
            }
            else {
                // The cast throws InvalidCastException unless the opponent's current state is an
                // XArmAttackState.
                XArmAttackState state = (XArmAttackState)mOpponent.currentState;
                if (state.direction == XArmFrame_Attack.DIRECTION_BACKHAND) {
                    SendCommand(XArmCommands.COMMAND_DODGELEFT);
                    SendCommand(XArmCommands.COMMAND_BLANK);
                    return;
                }
                else if (state.direction == XArmFrame_Attack.DIRECTION_FOREHAND) {
                    SendCommand(XArmCommands.COMMAND_DODGERIGHT);
                    SendCommand(XArmCommands.COMMAND_BLANK);
                    return;
                }
                else {
                    SendCommand(XArmCommands.COMMAND_DODGE);
                    SendCommand(XArmCommands.COMMAND_BLANK);
                    return;
                }
            }

        }
    }

    protected override void OpponentStunned() {
        // A non-idle puppet gets BLANK; an idle one stays untouched.
        if (mPuppet.currentState.stateType != XArmPuppetState.STATE_IDLE) {
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }
}
