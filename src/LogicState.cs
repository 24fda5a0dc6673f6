/// <summary>
/// States of the VD_Logic state machines.
/// </summary>
public enum LogicState {
	Idle,
	Attack,
	ClickStart,
	Crash,
	Disactivated,
	DoTransform,
	EraseEnd,
	EraseLoop,
	EraseStart,
	IdleStart,
	NoPaintLeftEnd,
	NoPaintLeftLoop,
	NoPaintLeftStart,
	PaintEnd,
	PaintLoop,
	PaintStart,
	Step00,
	Step01,
	Step02,
	Step03,
	Step04,
	Step05,
	Step06,
	Step07,
	Step08,
	Step09,
	Wake,
	Walk
}
