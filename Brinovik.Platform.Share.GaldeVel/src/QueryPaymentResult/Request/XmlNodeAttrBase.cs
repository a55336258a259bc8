namespace Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Request 
{
	using System;

	/// <summary>
	/// Request format attribute name.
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
					<xs:element name="payment">
						<xs:complexType>
							<xs:attribute name="seq-no" type="text-lt16" use="required"/>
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
	Item    <xs:element name="payment"> 
	Item        <xs:attribute name="seq-no"> 
	*/
	#endregion
	public abstract class XmlNodeAttrBase
	{
		#region Fields
		/// <summary>
		/// Xml attribute name <c>seq-no</c>.
		/// </summary>
		public const string SeqNo = "seq-no";
		#endregion

		/// <summary>
		/// Hidden constructor. 
		/// </summary>
		protected XmlNodeAttrBase()
		{
			// Nothing to do here.
		}
	}

	/// <summary>
	/// Xml node attribute name.
	/// </summary>
	/// <remarks>
	/// This class code could be changed. Base class ($<see cref="Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Request.XmlNodeAttrBase"/>) is generated from XML schema ($<c>GaldeVel/queryPaymentResult/request/request.xsd</c>). 
	/// Namespace for this class is <c>Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Request</c>.
	/// </remarks>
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
					<xs:element name="payment">
						<xs:complexType>
							<xs:attribute name="seq-no" type="text-lt16" use="required"/>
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
	The target namespace is different from .Net default namespace "Brinovik.Platform.Share.GaldeVel.QueryPaymentResult.Request".
	Element Binding:  request
	Version: 1.0
	Item<xs:element name="request"> 
	Item    <xs:element name="payment"> 
	Item        <xs:attribute name="seq-no"> 
	*/
	#endregion
	[Serializable]
	public class XmlNodeAttr : XmlNodeAttrBase
	{
		#region Constructors
		/// <summary>
		/// Create a new instance for class XmlNodeAttr.
		/// </summary>
		public XmlNodeAttr() 
		{
		}
		#endregion
	}
}
