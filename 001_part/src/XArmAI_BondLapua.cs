/*
 * Chooses commands for mPuppet by overriding hooks of XArmAI_ControllerBase and queueing command
 * strings through SendCommand. Each decision is a fresh UnityEngine.Random.Range roll against a
 * cutoff. Inside an else-if chain every branch draws its own number, so a later branch runs only
 * after all earlier rolls have failed. Most strikes are followed by COMMAND_BLANK, and several
 * branches are closed while mIsDiaperDude is true.
 */
using System;
using UnityEngine;

public class XArmAI_BondLapua : XArmAI_ControllerBase {

    protected override void OpponentAttacking() {
        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            SendCommand(XArmCommands.COMMAND_BLOCK);
            return;
        }
    }

    protected override void OpponentAttackRecovering() {
        // BLANK is sent without a return, so the counterattack rolls below still run in the same
        // call.
        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        // Range(0, 100) yields 0..99, so > 98 passes only on 99: a 1% jab. The uppercut then needs
        // a miss and a second 99, about 0.99%.
        if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_UPPERCUT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }

    protected override void OpponentBlocking() {
        if (UnityEngine.Random.Range(0, 100) > 98 && mBlockCount > 50) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 1000) > 998 && mXArmOpponent.health < 90 && mBlockCount > (80 - mOpponentLevel * 2)) {
            // This branch rolls Range(0, 1000) > 998, which is true only on 999 (0.1%). It also
            // needs opponent health under 90 and mBlockCount above 80 - 2 * mOpponentLevel, which
            // means above 60 at level 10.
            SendCommand(XArmCommands.COMMAND_PINATTEMPT);
        }
    }

    protected override void OpponentIdling() {

        // The gate passes when the 0..99 roll beats mPunchingFrequency. At 90 only 91..99 pass, 9%
        // of calls; at 99 or more nothing here ever fires.
        if (UnityEngine.Random.Range(0, 100) > mPunchingFrequency) {
            if (UnityEngine.Random.Range(0, 100) > 96) {
                SendCommand(XArmCommands.COMMAND_FOOTTHRUSTKICK);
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
            else if (UnityEngine.Random.Range(0, 100) > 96 && mIsDiaperDude == false) {
                // With mIsDiaperDude true this branch's roll is still drawn, but the branch is
                // skipped and control falls through to the shin strike.
                SendCommand(XArmCommands.COMMAND_HAMMERFIST);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98) {
                SendCommand(XArmCommands.COMMAND_SHINSTRIKE);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98) {
                SendCommand(XArmCommands.COMMAND_UPPERCUT);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98 && mXArmOpponent.health < 50 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_PINATTEMPT);
            }
        }
    }

    protected override void PuppetJabbing() {
        base.PuppetJabbing();
        if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_SHINSTRIKE);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_UPPERCUT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_CROSS);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }

    protected override void OpponentAttackStartup() {

        // In NORMAL_MODE a 2% roll queues a triceps trap attempt and BLOCK. There is no return, so
        // the checks below run too and may queue more.
        if (mMode == NORMAL_MODE && UnityEngine.Random.Range(0, 100) > 97) {
            SendCommand(XArmCommands.COMMAND_TRICEPSTRAP_ATTEMPT);
            SendCommand(XArmCommands.COMMAND_BLOCK);
        }

        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            SendCommand(XArmCommands.COMMAND_BLOCK);
            return;
        }
        // Past the mBlockingFrequency gate, a 0..49 roll above 35 (14 of 50, 28%) blocks, and the
        // other 72% dodges.
        if (UnityEngine.Random.Range(0, 100) > mBlockingFrequency) {
            if (UnityEngine.Random.Range(0, 50) > 35) {
                SendCommand(XArmCommands.COMMAND_BLOCK);
            }
            else {
                // The cast needs the opponent's current state to be an XArmAttackState; otherwise
                // it throws InvalidCastException.
                XArmAttackState state = (XArmAttackState)mOpponent.currentState;
                // Backhand attacks are dodged left, forehand attacks right, and any other
                // direction gets the plain dodge.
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
        // Any non-idle puppet state gets BLANK here; an idle puppet is left alone.
        if (mPuppet.currentState.stateType != XArmPuppetState.STATE_IDLE) {
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }
}
