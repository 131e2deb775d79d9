/*
 * Declares object and variable kinds; VariableType decides whether a name goes to the float or
 * string varlist.
 */
namespace OMSIVariableListGenerator.Model;

public enum ObjectType
{
	RoadVehicle,
	SceneryObject
}

public enum VariableType
{
	Float,
	String
}
