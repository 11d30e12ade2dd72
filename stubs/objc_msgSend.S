/*
 * Stand-in for the Apple platform's Objective-C send functions (objc_msgSend, objc_msgSendSuper,
 * objc_msgSend_stret, objc_msgSendSuper_stret), which Debian's GNU runtime (libobjc4) lacks.
 * Each is a trampoline: it saves the argument registers, asks libobjc4 for the method with
 * objc_msg_lookup or objc_msg_lookup_super, restores the registers and jumps to the method,
 * leaving the stack (and x8 on aarch64) as the caller left them. The Super forms hand on
 * super->self as the receiver; the _stret forms find receiver and selector one argument later.
 */
	.text

#if defined(__x86_64__)

/* SEND name, lookup, register of the receiver (or objc_super pointer), register of the selector */
.macro SEND name, lookup, self, sel
	.globl \name
	.type \name, @function
\name:
	.ifc \name, objc_msgSend
	test %rdi, %rdi
	jz 9f
	.endif
	push %rbp
	mov %rsp, %rbp
	sub $176, %rsp
	mov %rdi, 0(%rsp)
	mov %rsi, 8(%rsp)
	mov %rdx, 16(%rsp)
	mov %rcx, 24(%rsp)
	mov %r8, 32(%rsp)
	mov %r9, 40(%rsp)
	movdqu %xmm0, 48(%rsp)
	movdqu %xmm1, 64(%rsp)
	movdqu %xmm2, 80(%rsp)
	movdqu %xmm3, 96(%rsp)
	movdqu %xmm4, 112(%rsp)
	movdqu %xmm5, 128(%rsp)
	movdqu %xmm6, 144(%rsp)
	movdqu %xmm7, 160(%rsp)
	mov \self, %rdi
	mov \sel, %rsi
	call \lookup@PLT
	mov %rax, %r11
	mov 0(%rsp), %rdi
	mov 8(%rsp), %rsi
	mov 16(%rsp), %rdx
	mov 24(%rsp), %rcx
	mov 32(%rsp), %r8
	mov 40(%rsp), %r9
	movdqu 48(%rsp), %xmm0
	movdqu 64(%rsp), %xmm1
	movdqu 80(%rsp), %xmm2
	movdqu 96(%rsp), %xmm3
	movdqu 112(%rsp), %xmm4
	movdqu 128(%rsp), %xmm5
	movdqu 144(%rsp), %xmm6
	movdqu 160(%rsp), %xmm7
	leave
	.ifc \lookup, objc_msg_lookup_super
	mov (\self), \self
	.endif
	jmp *%r11
	.ifc \name, objc_msgSend
9:	/* a message to nil returns zero in every return register, as the runtime does */
	xor %eax, %eax
	xor %edx, %edx
	pxor %xmm0, %xmm0
	pxor %xmm1, %xmm1
	ret
	.endif
	.size \name, . - \name
.endm

	SEND objc_msgSend, objc_msg_lookup, %rdi, %rsi
	SEND objc_msgSendSuper, objc_msg_lookup_super, %rdi, %rsi
	SEND objc_msgSend_stret, objc_msg_lookup, %rsi, %rdx
	SEND objc_msgSendSuper_stret, objc_msg_lookup_super, %rsi, %rdx

#elif defined(__aarch64__)

.macro SEND name, lookup, self, sel
	.globl \name
	.type \name, @function
\name:
	.ifc \name, objc_msgSend
	cbz x0, 9f
	.endif
	stp x29, x30, [sp, #-224]!
	mov x29, sp
	stp x0, x1, [sp, #16]
	stp x2, x3, [sp, #32]
	stp x4, x5, [sp, #48]
	stp x6, x7, [sp, #64]
	str x8, [sp, #80]
	stp q0, q1, [sp, #96]
	stp q2, q3, [sp, #128]
	stp q4, q5, [sp, #160]
	stp q6, q7, [sp, #192]
	mov x0, \self
	mov x1, \sel
	bl \lookup
	mov x16, x0
	ldp x0, x1, [sp, #16]
	ldp x2, x3, [sp, #32]
	ldp x4, x5, [sp, #48]
	ldp x6, x7, [sp, #64]
	ldr x8, [sp, #80]
	ldp q0, q1, [sp, #96]
	ldp q2, q3, [sp, #128]
	ldp q4, q5, [sp, #160]
	ldp q6, q7, [sp, #192]
	ldp x29, x30, [sp], #224
	.ifc \lookup, objc_msg_lookup_super
	ldr \self, [\self]
	.endif
	br x16
	.ifc \name, objc_msgSend
9:	/* a message to nil returns zero in every return register, as the runtime does */
	mov x1, #0
	movi d0, #0
	movi d1, #0
	movi d2, #0
	movi d3, #0
	ret
	.endif
	.size \name, . - \name
.endm

	SEND objc_msgSend, objc_msg_lookup, x0, x1
	SEND objc_msgSendSuper, objc_msg_lookup_super, x0, x1
	SEND objc_msgSend_stret, objc_msg_lookup, x1, x2
	SEND objc_msgSendSuper_stret, objc_msg_lookup_super, x1, x2

#endif

	.section .note.GNU-stack, "", %progbits
