public class IStoreIDS {
	public const string BUILD_ID = "com.thecyravan.drumheads";
	/*NOTES: Character id HAVE TO match the character names*/
	public const string REMOVE_AD = ".removead";
	public const string VIRTUAL_CURRENCY = "vc";
}
