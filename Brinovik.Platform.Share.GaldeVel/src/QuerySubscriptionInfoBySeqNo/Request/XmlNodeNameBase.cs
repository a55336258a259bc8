namespace Brinovik.Platform.Share.GaldeVel.QuerySubscriptionInfoBySeqNo.Request 
{
	using System;

	/// <summary>
	/// Xml node <c>subscription</c> name.
	/// </summary>
	#region Xml Schema
	/*
	<?xml version="1.0"?>
	<xs:schema version="1.0" xmlns:xs="http://www.w3.org/2001/XMLSchema">
		<xs:element name="request">
			<xs:complexType>
				<xs:attribute name="prod-channel-id" type="text-lt16" use="required"/>
				<xs:attribute name="channel-id" type="text-lt16" use="required"/>
				<xs:attribute name="reg-serial" type="text-lt32" use="required"/>
				<xs:attribute name="timestamp" type="text-lt32" use="required"/>
				<xs:attribute name="verification-code" type="text-lt350" use="required"/>
				<xs:sequence maxOccurs="unbounded">
					<xs:element name="subscription">
						<xs:complexType>
							<xs:attribute name="seq-no" type="text-lte16" use="required"/>
						</xs:complexType>
					</xs:element>
				</xs:sequence>
			</xs:complexType>
		</xs:element>
	</xs:schema>
	*/
	#endregion
	#region Schema Document Properties
	/*
	Target Namespace: 
	Element Binding:  request
	Version: 1.0
	Item<xs:element name="request"> 
	Item    <xs:element name="subscription"> 
	*/
	#endregion
	public abstract class XmlNodeNameBase
	{
		#region Fields
		/// <summary>
		/// Element node name <c>request</c>.
		/// </summary>
		public const string Request = "request";

		/// <summary>
		/// Element node name <c>subscription</c>.
		/// </summary>
		public const string Subscription = "subscription";
		#endregion

		/// <summary>
		/// Hidden constructor. 
		/// </summary>
		protected XmlNodeNameBase()
		{
			// Nothing to do here.
		}
	}
}
