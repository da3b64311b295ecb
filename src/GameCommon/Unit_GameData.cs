/*
 * Holds one controller's input state: d-pad repeat timer, flag and data, a direction vector and a
 * 16-slot button status array.
 */
using UnityEngine;
using Common;
using GameCommon;

namespace GameCommon {
	[System.Serializable]
	public class InputJoystick {
		public float			dpadRepeatTimer;
		public int				dpadRepeatFlag;
		
		public int				dpadRepeatData;
		
		public Vector3	inputDirection;
		public int[]	buttonStatus;
		
		public InputJoystick() {
			this.dpadRepeatTimer = 0;
			this.dpadRepeatFlag = 0;
			
			this.dpadRepeatData = 0;
			
			this.inputDirection = new Vector3(0,0,0);
			// 0x10 slots cover Define.BUTTON_1..BUTTON_16, indices 0..15.
			buttonStatus = new int[ 0x10 ];
			for(int i=0; i<0x10; i++) {
				buttonStatus[ i ] = 0;
			}
		}
	}
}
