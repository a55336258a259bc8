namespace Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Request 
{
	using System;
	using Kumaraji.Xml.Stxd;

	/// <summary>
	/// Xml node class payment.
	/// </summary>
	/// <remarks>
	/// This class code could be changed. Base class ($<see cref="Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Request.PaymentBase"/>) is generated from XML schema ($<c>GaldeVel/queryResultFromPaymentPltf/request/payment.xsd</c>). 
	/// Namespace for this class is <c>Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Request</c>.
	/// </remarks>
	#region Xml Schema
	/*
	<?xml version="1.0"?>
	<xs:schema version="1.0" xmlns:xs="http://www.w3.org/2001/XMLSchema">
		<xs:element name="payment">
			<xs:complexType>
				<xs:attribute name="seq-no" type="text-lt16" use="required"/>
			</xs:complexType>
		</xs:element>
	</xs:schema>
	*/
	#endregion
	#region Schema Document Properties
	/*
	Target Namespace: 
	The target namespace is different from .Net default namespace "Brinovik.Platform.Share.GaldeVel.QueryResultFromPaymentPltf.Request".
	Element Binding:  payment
	Version: 1.0
	Item<xs:element name="payment"> 
	*/
	#endregion
	[Serializable]
	public class Payment : PaymentBase
	{
		#region Constructors
		/// <summary>
		/// Create a new instance for class Payment.
		/// </summary>
		public Payment() 
		{
		}

		/// <summary>
		/// Create a new instance for class Payment.
		/// </summary>
		/// <param name="document">Owner document this node belongs to.</param>
		public Payment(IXmlDocument document) : base(document)
		{
		}

		/// <summary>
		/// Create a new instance for class Payment.
		/// </summary>
		/// <param name="document">Owner document this node belongs to.</param>
		/// <param name="parent">Parent node of this node.</param>
		public Payment(IXmlDocument document, IXmlNode parent) : base(document, parent)
		{
		}
		#endregion
	}
}
