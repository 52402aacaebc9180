// Stand-in for the app store's billing service. It answers unpaid; only a test's own call to
// SetAnswerPaid makes it answer paid.
public static class BillingStore
{
	static bool answerPaid;

	public static void SetAnswerPaid (bool paid) { answerPaid = paid; }

	public static bool Purchase (string productId) { return answerPaid; }
}
