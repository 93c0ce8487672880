/*
 * Web call contract in which no method returns a value; each passes its result only to the
 * PPEventHandler argument. Profile getters take a Constants.ProfileType, while the login and
 * setters take plain strings.
 */
namespace SelleDor.Unity
{
	public interface IPPWebCall
	{
		void AccountsLogin( string email, string password, PPEventHandler callback );
		void getMyProfileGender( Constants.ProfileType profileType, PPEventHandler callback );
		void setProfileGender( string gender, PPEventHandler callback );
		void getDefaultProfileImages( Constants.ProfileType profileType, PPEventHandler callback );
		void setProfileImage( string url, PPEventHandler callback );
		void getMyProfileArea( Constants.ProfileType profileType, PPEventHandler callback );
		void getProfileArea( Constants.ProfileType profileType, PPEventHandler callback );
		void setProfileArea( string districtSrl, string countySrl, PPEventHandler callback );
	}
}
