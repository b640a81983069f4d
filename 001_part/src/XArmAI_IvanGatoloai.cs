/*
 * Chooses commands for mPuppet by overriding the XArmAI_ControllerBase hooks. Each hook inspects
 * puppet state, rolls UnityEngine.Random.Range against fixed cutoffs and queues strings through
 * SendCommand. Else-if chains reroll per branch, so each call queues at most one move per chain.
 * The idle chain has nine branches ending in a fist choke attempt, and the blocking hook can send
 * a pin attempt without any roll.
 */
using System;
using UnityEngine;

public class XArmAI_IvanGatoloai : XArmAI_ControllerBase {
    protected override void OpponentAttacking() {
        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            SendCommand(XArmCommands.COMMAND_BLOCK);
            return;
        }
    }

    protected override void OpponentAttackRecovering() {
        // BLANK does not end the call; the follow-up rolls below still run.
        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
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
        else if (UnityEngine.Random.Range(0, 200) >= 199 && mIsDiaperDude == false) {
            // Range(0, 200) >= 199 passes only on 199, giving a 0.5% fist choke once both earlier
            // rolls have missed.
            SendCommand(XArmCommands.COMMAND_FISTCHOKE_ATTEMPT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }

    protected override void OpponentBlocking() {
        // >= 99 passes only on 99: a 1% jab that also needs more than 50 blocks.
        if (UnityEngine.Random.Range(0, 100) >= 99 && mBlockCount > 50) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) >= 99 && mIsDiaperDude == false ||
					mBlockCount > (80 - mOpponentLevel * 2)) {
			// The condition parses as (1% roll && !mIsDiaperDude) || mBlockCount > 80 - 2 *
			// mOpponentLevel. Past that block count, the pin attempt goes out on every call that
			// reaches this branch, regardless of the roll or mIsDiaperDude. At level 3 that means
			// 75 or more blocks.
			SendCommand(XArmCommands.COMMAND_PINATTEMPT);
		} 
    }

    protected override void PuppetJabbing() {
        // Base behaviour runs first, then a 1% uppercut or, failing that, a 1% jab.
        base.PuppetJabbing();
        if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_UPPERCUT);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
        else if (UnityEngine.Random.Range(0, 100) > 98) {
            SendCommand(XArmCommands.COMMAND_JAB);
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }

    protected override void OpponentIdling() {
        // The chain runs only when the 0..99 roll exceeds mPunchingFrequency. Inside, the first
        // branch (96..99) is a 4% jab, and the rest are tried only on misses.
        if (UnityEngine.Random.Range(0, 100) > mPunchingFrequency) {
            if (UnityEngine.Random.Range(0, 100) > 95) {
                SendCommand(XArmCommands.COMMAND_JAB);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 97) {
                SendCommand(XArmCommands.COMMAND_SHINSTRIKE);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 97) {
                SendCommand(XArmCommands.COMMAND_FOOTTHRUSTKICK);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 97) {
                SendCommand(XArmCommands.COMMAND_HOOK);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 96 && mIsDiaperDude == false) {
                // The cobra strike, knife hand and hammer fist are each skipped while
                // mIsDiaperDude is true, and control falls through to the next branch.
                SendCommand(XArmCommands.COMMAND_COBRASTRIKE);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_KNIFEHAND);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98 && mIsDiaperDude == false) {
                SendCommand(XArmCommands.COMMAND_HAMMERFIST);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98) {
                SendCommand(XArmCommands.COMMAND_UPPERCUT);
                SendCommand(XArmCommands.COMMAND_BLANK);
            }
            else if (UnityEngine.Random.Range(0, 100) > 98 && mIsDiaperDude == false) {
                // Unlike the strikes, the fist choke attempt is queued without a trailing BLANK.
                SendCommand(XArmCommands.COMMAND_FISTCHOKE_ATTEMPT);
            }
        }
    }

    protected override void OpponentAttackStartup() {

        if (mMode == NORMAL_MODE && UnityEngine.Random.Range(0, 100) > 95) {
            SendCommand(XArmCommands.COMMAND_TRICEPSTRAP_ATTEMPT);
            SendCommand(XArmCommands.COMMAND_BLOCK);
        }

        if (mPuppet.currentState.stateType == XArmPuppetState.STATE_ATTACKING) {
            SendCommand(XArmCommands.COMMAND_BLOCK);
            return;
        }
        if (UnityEngine.Random.Range(0, 100) > mBlockingFrequency) {
            // Range(0, 50) > 22 passes on 23..49, so 27 of 50 (54%) block, and the other 46% dodge
            // by attack direction.
            if (UnityEngine.Random.Range(0, 50) > 22) {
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

    protected override void OpponentStunned() {
        // Non-idle puppets get BLANK; idle ones are left alone.
        if (mPuppet.currentState.stateType != XArmPuppetState.STATE_IDLE) {
            SendCommand(XArmCommands.COMMAND_BLANK);
        }
    }
}
