/// <summary>
/// Four named phases of a leg's step cycle.
/// </summary>
public enum LegCyclePhase {
	
	Stance,   
	Lift,    
	Flight,  
	Land   
	
};
