namespace OMSIVariableListGenerator.Model;

public enum ObjectType
{
	Vehicle,
	SceneryObject
}

public enum VariableType
{
	Float,
	String
}
