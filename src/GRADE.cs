/// <summary>
/// The grade of a cleared stage; GRADE_NON is a stage not cleared.
/// </summary>
public enum GRADE
{
	GRADE_NON = -1,
	GRADE_S,
	GRADE_A,
	GRADE_B,
	GRADE_C,
	GRADE_D
}
