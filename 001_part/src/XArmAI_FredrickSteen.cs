/*
 * Chooses commands for mPuppet by overriding hooks of XArmAI_ControllerBase. Each hook tests the
 * puppet's state, rolls UnityEngine.Random.Range against fixed cutoffs and queues strings with
 * SendCommand. In every else-if chain each branch rolls anew, so later moves are rarer than their
 * cutoff alone suggests. Grappling moves are closed while mIsDiaperDude is true, and only
 * PuppetJabbing talks to the puppet directly.
 */
using System;
using UnityEngine;

public class XArmAI_FredrickSteen : XArmAI_ControllerBase {


    protected override void OpponentAttackStartup() {

        // There is no roll here: every call in NORMAL_MODE queues a triceps trap attempt and
        // BLOCK, then continues to the checks below.
        if (mMode == NORMAL_MODE) {
            SendCommand(XArmCommands.COMMAND_TRICEPSTRAP_ATTEMPT);
            SendCommand(XArmCommands.COMMAND_BLOCK);
        }

        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            SendCommand(XArmCommands.COMMAND_BLOCK);
            return;
        }
        if (UnityEngine.Random.Range(0, 100) > mBlockingFrequency) {
            // A 0..49 roll above 33 (34..49, 16 of 50 = 32%) blocks; otherwise the opponent's
            // attack direction picks the dodge.
            if (UnityEngine.Random.Range(0, 50) > 33) {
                SendCommand(XArmCommands.COMMAND_BLOCK);
            }
            else {
                // Throws InvalidCastException unless the opponent's current state is an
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

    protected override void OpponentAttacking() {
        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            SendCommand(XArmCommands.COMMAND_BLOCK);
            return;
        }
    }

    protected override void OpponentAttackRecovering() {
        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        // The jab fires at 2% (98 or 99), then the uppercut at 1% of the remainder. The pin also
        // needs opponent health under 30.
        if (UnityEngine.Random.Range(0, 100) > 97) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_UPPERCUT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) > 98 && mXArmOpponent.health < 30 && mIsDiaperDude == false) {
            SendCommand(XArmCommands.COMMAND_PINATTEMPT);
        }
        else if (UnityEngine.Random.Range(0, 200) > 198 && mIsDiaperDude == false) {
            // Range(0, 200) > 198 passes only on 199, a 0.5% chance once every earlier branch has
            // missed.
            SendCommand(XArmCommands.COMMAND_FISTCHOKE_ATTEMPT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }

    protected override void OpponentBlocking() {
        if (UnityEngine.Random.Range(0, 100) > 98 && mBlockCount > 50) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) >= 99 && mIsDiaperDude == false) {
            // This is reached after a 1% roll with mIsDiaperDude false. The pin still needs
            // mBlockCount above 80 - 2 * mOpponentLevel, which is 71 or more at level 5; otherwise
            // the call sends nothing.
            if (mBlockCount > (80 - mOpponentLevel * 2)) {
                SendCommand(XArmCommands.COMMAND_PINATTEMPT);
            }
        }
    }
    protected override void OpponentIdling() {
        // The chain runs only when the 0..99 roll exceeds mPunchingFrequency. Its first branch is
        // a 4% jab (96..99).
        if (UnityEngine.Random.Range(0, 100) > mPunchingFrequency) {
            if (UnityEngine.Random.Range(0, 100) > 95) {
                SendCommand(XArmCommands.COMMAND_JAB);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 96 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_CROSS);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 97) {
                SendCommand(XArmCommands.COMMAND_HOOK);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 97 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_HAMMERFIST);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98) {
                SendCommand(XArmCommands.COMMAND_SHINSTRIKE);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_PINATTEMPT);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98 && mIsDiaperDude == false) {
                // This is the last branch of the chain: it queues three jab-and-BLANK pairs in one
                // call.
                SendCommand(XArmCommands.COMMAND_JAB);
                SendCommand(XArmCommands.COMMAND_BLANK);
                SendCommand(XArmCommands.COMMAND_JAB);
                SendCommand(XArmCommands.COMMAND_BLANK);
                SendCommand(XArmCommands.COMMAND_JAB);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
        }
    }

    protected override void PuppetJabbing() {
        // This hook does not call base.PuppetJabbing. On a 2% roll it issues the jab and BLANK
        // straight to mPuppet.Command instead of going through SendCommand.
        if (UnityEngine.Random.Range(0, 100) > 97) {
            mPuppet.Command(XArmCommands.COMMAND_JAB);
            mPuppet.Command(XArmCommands.COMMAND_BLANK);
            return;
        }
    }

    protected override void OpponentStunned() {
        // Any non-idle puppet state gets BLANK while this hook runs.
        if (mPuppet.currentState.stateType != XArmPuppetState.STATE_IDLE) {
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }
}
